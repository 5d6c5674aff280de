/// <summary>
/// One option of a global upgrade tier: its title and description, the bonus it gives and the
/// bonus's value at each level.
/// </summary>
public class TierOptionParameter
{
    public string Title { get; set; }

    public string Description { get; set; }

    public Parameter.GlobalUpgradeItem Item { get; set; }

    /// <summary>The value at level 1, 2 and 3.</summary>
    public float[] Values { get; set; }
}
