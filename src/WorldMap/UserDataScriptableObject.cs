/*
 * The asset that holds the player's data kept beside the save slots: the global upgrade progress
 * (of the slot in use). Instance gives the game's one asset, loaded from Resources on first use.
 */
using Middle;
using UnityEngine;

public class UserDataScriptableObject : ScriptableObject
{
    [SerializeField]
    private GlobalUpgradeProgress globalUpgradeProgress;

    private static UserDataScriptableObject instance;

    public static UserDataScriptableObject Instance
    {
        get
        {
            if (instance == null)
            {
                instance = Resources.Load<UserDataScriptableObject>("UserDataScriptableObject");
            }
            return instance;
        }
    }

    public GlobalUpgradeProgress GlobalUpgradeProgress
    {
        get { return globalUpgradeProgress; }
    }
}
