/*
 * The player's progress in one tier of the global upgrades: the level bought in each of the tier's
 * two options. The player chooses one option of a tier and raises it up to MaxLevel; the other
 * option stays closed until the upgrades are reset. GetLevel gives an option's level, IsMaxed tells
 * whether the tier has no level left to buy, and IsUpgradable whether an option can take one more
 * level.
 */
using System;
using UnityEngine;

[Serializable]
public class TierUpgradeStatus
{
    public const int MaxLevel = 3;

    [SerializeField]
    private int option1Level;

    [SerializeField]
    private int option2Level;

    public int Option1Level
    {
        get { return option1Level; }
        set { option1Level = value; }
    }

    public int Option2Level
    {
        get { return option2Level; }
        set { option2Level = value; }
    }

    public bool IsMaxed
    {
        get { return option1Level >= MaxLevel || option2Level >= MaxLevel; }
    }

    /// <summary>Level of option 1 or 2.</summary>
    public int GetLevel(int option)
    {
        return option == 1 ? option1Level : option2Level;
    }

    public bool IsUpgradable(int option)
    {
        return GetLevel(option) < MaxLevel && GetLevel(option == 1 ? 2 : 1) == 0;
    }
}
