/// <summary>
/// The themes of the world map, in theme id order (0 is always open, the others are bought). A
/// level's theme picks its background music.
/// </summary>
public enum MapTheme
{
    Theme0,
    Theme1,
    Theme2,
    Theme3
}
