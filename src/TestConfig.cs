/*
 * Holds the current debug settings in memory as a plain singleton. TestConfigMono.ApplyValue
 * copies every value into it. Nothing here writes them to storage, so they last only for the
 * session unless they are applied again.
 */
using UnityEngine;

public class TestConfig : Singleton<TestConfig>
{
    public bool DesktopInput { get; set; }
    public bool UnlockAllMaps
    {
        get
        {
            return unlockAllMaps;
        }
        set
        {
            unlockAllMaps = value;
        }
    }
    public bool UnlockAllTowers
    {
        get
        { return unlockAllTowers; }
        set { unlockAllTowers = value; }
    }
    public bool UnlockAllWeapons
    {
        get
        { return unlockAllWeapons; }
        set { unlockAllWeapons = value; }
    }
    public bool UnlockAllUlti2
    {
        get
        { return unlockAllUlti2; }
        set { unlockAllUlti2 = value; }
    }
    public bool UiTest
    {
        get
        { return uiTest; }
        set { uiTest = value; }
    }
    public bool ViewBloodNumber
    {
        get
        { return viewBloodNumber; }
        set { viewBloodNumber = value; }
    }
    /// <summary>
    /// Wave counts, the custom-wave switch, the buyable tower count and the zoom factor are plain
    /// auto-properties. Most of them are filled from the test panel's sliders and toggles.
    /// </summary>
    public int NumberWave { get; set; }
    public int NumberEnemyOneWave { get; set; }
    public bool CustomEnemyWave { get; set; }
    public int NumberTowerCanBuy { get; set; }
    public float ZoomFactor { get; set; }
    public int maxMapIdUnlocked 
    { 
        get
        {
            return v_maxMapIdUnlocked;
        }
        set
        {
            v_maxMapIdUnlocked = value;
        }
    }
    public int gemNumber { 
        get
        {
            return v_gemNumber;
        }
        set
        {
            v_gemNumber = value;
        }
    }
    /// <summary>
    /// These properties return exactly what was last assigned to them.
    /// </summary>
    public int starsNumber { get; set; }
    public bool Autowaving { get; set; }
    public bool InfiniteHealth { get; set; }
    public bool ImmortalEnemy { get; set; }

    /// <summary>
    /// Backing fields written by the property setters above.
    /// </summary>
    bool unlockAllMaps;
    bool unlockAllTowers;
    bool unlockAllWeapons;
    bool unlockAllUlti2;
    bool uiTest;
    bool viewBloodNumber;
    int v_maxMapIdUnlocked;
    int v_gemNumber;
}
