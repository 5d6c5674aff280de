/// <summary>
/// Difficulty of a battle, chosen in the map-level popup. The value is the index of its toggle and
/// is saved as that int.
/// </summary>
public enum BattleLevel
{
    Normal = 0,
    Hard = 1,
    Nightmare = 2
}
