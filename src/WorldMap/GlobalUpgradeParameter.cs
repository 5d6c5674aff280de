/*
 * The global upgrade table: for each tier and each of its two options, the option's title and
 * description.
 */
public class GlobalUpgradeParameter : Singleton<GlobalUpgradeParameter>
{
    /// <summary>Option 1 or 2 of the tier.</summary>
    public TierOptionParameter GetTierOptionParameter(int tierId, int option)
    {
        return null;
    }
}
