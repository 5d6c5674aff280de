/// <summary>
/// The kinds of item the wiki describes, one tab each.
/// </summary>
public enum WikiItemType
{
    Tower,
    Enemy,
    Weapon
}
