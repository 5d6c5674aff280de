/*
 * The global upgrade table (Parameters/global_upgrade): for each tier and each of its two options,
 * the option's title and description, the bonus it gives and its value at each level. The table is
 * read on first use.
 */
using System.Collections.Generic;

public class GlobalUpgradeParameter : Singleton<GlobalUpgradeParameter>
{
    private readonly List<TierOptionParameter[]> tiers = new List<TierOptionParameter[]>();

    public GlobalUpgradeParameter()
    {
        foreach (Dictionary<string, object> row in Data.CSVReader.Read("Parameters/global_upgrade"))
        {
            int tier = (int)row["tier"];
            while (tiers.Count <= tier)
            {
                tiers.Add(new TierOptionParameter[2]);
            }
            tiers[tier][(int)row["option"] - 1] = new TierOptionParameter
            {
                Title = (string)row["title"],
                Description = (string)row["description"],
                Item = (Parameter.GlobalUpgradeItem)System.Enum.Parse(typeof(Parameter.GlobalUpgradeItem), (string)row["item"]),
                Values = new float[] { (int)row["level_1"], (int)row["level_2"], (int)row["level_3"] }
            };
        }
    }

    public int GetNumberOfTier()
    {
        return tiers.Count;
    }

    /// <summary>Option 1 or 2 of the tier.</summary>
    public TierOptionParameter GetTierOptionParameter(int tierId, int option)
    {
        return tiers[tierId][option - 1];
    }
}
