/// <summary>
/// The mode a battle is played in. Global, as the battle code names it without a namespace.
/// </summary>
public enum GameMode
{
    CampaignMode,
    EndlessMode
}
