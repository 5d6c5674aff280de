/*
 * The asset that holds the player's own data kept outside the save slots: the global upgrade
 * progress. Instance gives the game's one asset.
 */
using Middle;
using UnityEngine;

public class UserDataScriptableObject : ScriptableObject
{
    [SerializeField]
    private GlobalUpgradeProgress globalUpgradeProgress;

    public static UserDataScriptableObject Instance
    {
        get { return null; }
    }

    public GlobalUpgradeProgress GlobalUpgradeProgress
    {
        get { return globalUpgradeProgress; }
    }
}
