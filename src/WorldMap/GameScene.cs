/// <summary>
/// The game's scenes; each name is the scene's name to load.
/// </summary>
public enum GameScene
{
    mainmenu,
    worldmap,
    gameplay
}
