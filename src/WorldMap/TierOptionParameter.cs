/// <summary>
/// Title and description of one option of a global upgrade tier.
/// </summary>
public class TierOptionParameter
{
    public string Title { get; set; }

    public string Description { get; set; }
}
