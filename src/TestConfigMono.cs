/*
 * Developer settings panel that moves debug values between UI controls, private fields and
 * PlayerPrefs, and then pushes them into TestConfig. Init loads the saved values and applies them
 * without touching the UI. Open reloads PlayerPrefs and fills the controls. Close reads the
 * controls, applies the values and saves them, so edits take effect only when the panel closes.
 * The private fields are the hand-off point between these steps, so a setting must appear in all
 * four copy methods to survive a round trip. The Ulti2 toggle handler also writes unlock data
 * straight through ReadWriteData.
 */
using UnityEngine;
using Middle;
using Gameplay;
using UnityEngine.UI;
using DG.Tweening;
using Data;

public class TestConfigMono : SingletonMonoBehaviour<TestConfigMono>
{
    const string keyTest = "TEST";

    /// <summary>
    /// PlayerPrefs keys, one per setting. Renaming a key orphans its stored value, and
    /// LoadPlayerprefs then falls back to the default given there.
    /// </summary>
    const string KeyUnlockAllTowers = "TESTunlockAllTowers";
    const string KeyUnlockAllWeapons = "TESTunlockAllWeapons";
    const string KeyUnlockAllUlti2 = "TESTunlockAllUlti2";
    const string KeyDesktopInput = "TESTdesktopInput";
    const string KeyUnlockAllMaps = "TESTunlockAllMaps";
    const string KeyUiTest = "TESTuiTest";
    const string KeyViewBloodNumber = "TESTviewBloodNumber";
    const string KeyCustomEnemyWave = "TESTcustomEnemyWave";
    const string KeyNumberWave = "TESTnumberWave";
    const string KeyNumberEnemyOneWave = "TESTnumberEnemyOneWave";
    const string KeyNumberTowerCanBuy = "TESTnumberTowerCanBuy";
    const string KeyMaxMapIdUnlocked = "TESTmaxMapIdUnlocked";
    const string KeyGemNumber = "TESTgemNumber";
    const string KeyStarsNumber = "TESTstarsNumber";
    const string KeyAutoWaving = "TESTautowaving";
    const string KeyInfiniteHealth = "TESTinfiniteHealth";
    const string KeyImmortalEnemy = "TESTimmortalEnemy";

    /// <summary>
    /// Serialized controls and the private fields they edit; each field mirrors one TestConfig
    /// property.
    /// </summary>
    [Header("GENERAL")]
    [SerializeField] Slider sliderNumberTowerCanBuy;
    [SerializeField] Toggle toggleUnlockUlti2;
    [SerializeField] Toggle toggleUnlockAllTower;
    [SerializeField] Toggle toggleUnlockAllWeapon;
    bool unlockAllTowers;
    bool unlockAllUlti2;
    bool unlockAllWeapons;
    int numberTowerCanBuy;
    bool desktopInput;
    [Header("WORLD MAP")]
    [SerializeField] Slider sliderMaxMapIdUnlocked;
    [SerializeField] Toggle toggleUnlockAllMap;
    [SerializeField] Toggle toggleDisableAutowaving;
    [SerializeField] Toggle toggleInfiniteHealth;
    [SerializeField] Toggle toggleImmortalEnemy;
    bool unlockAllMaps;
    int maxMapIdUnlocked;
    int gemNumber;
    int starsNumber;
    [Header("GAMEPLAY")]
    [SerializeField] Slider sliderNumberWave;
    [SerializeField] Slider sliderNumberEnemyOneWave;
    [SerializeField] Toggle toggleUiTest;
    [SerializeField] Toggle toggleUseCustomEnemyWave;
    [SerializeField] Toggle toggleViewEnemyBlood;
    [SerializeField] InputField inputFieldGem;
    [SerializeField] InputField inputFieldStar;
    bool uiTest;
    bool customEnemyWave;
    bool viewBloodNumber;
    int numberWave;
    int numberEnemyOneWave;
    /// <summary>
    /// These are public, so other code can read them here as well. Autowaving is shown inverted by
    /// the disable-autowaving toggle.
    /// </summary>
    public bool Autowaving { get; set; }
    public bool InfiniteHealth { get; set; }
    public bool ImmortalEnemy { get; set; }
	
    /// <summary>
    /// Restores the saved settings and pushes them to TestConfig without touching the UI, so the
    /// controls stay unsynced until Open runs.
    /// </summary>
    public void Init()
    {
        LoadPlayerprefs();
        ApplyValue();
    }
    /// <summary>
    /// Copies every field into TestConfig but does not save. Values set this way are lost on
    /// restart unless SaveToPlayerprefs also runs, as it does in Close.
    /// </summary>
    public void ApplyValue()
    {
        TestConfig.Instance.UnlockAllTowers = unlockAllTowers;
        TestConfig.Instance.UnlockAllWeapons = unlockAllWeapons;
        TestConfig.Instance.UnlockAllUlti2 = unlockAllUlti2;
        TestConfig.Instance.DesktopInput = desktopInput;
        TestConfig.Instance.UnlockAllMaps = unlockAllMaps;
        TestConfig.Instance.UiTest = uiTest;
        TestConfig.Instance.ViewBloodNumber = viewBloodNumber;
        TestConfig.Instance.NumberWave = numberWave;
        TestConfig.Instance.NumberEnemyOneWave = numberEnemyOneWave;
        TestConfig.Instance.CustomEnemyWave = customEnemyWave;
        TestConfig.Instance.NumberTowerCanBuy = numberTowerCanBuy;
        TestConfig.Instance.maxMapIdUnlocked = maxMapIdUnlocked;
        TestConfig.Instance.gemNumber = gemNumber;
        TestConfig.Instance.starsNumber = starsNumber;
        TestConfig.Instance.Autowaving = Autowaving;
        TestConfig.Instance.InfiniteHealth = InfiniteHealth;
        TestConfig.Instance.ImmortalEnemy = ImmortalEnemy;
    }

    /// <summary>
    /// Booleans are stored as 1 or 0 because PlayerPrefs has no bool type. LoadPlayerprefs treats
    /// only exactly 1 as true.
    /// </summary>
    void SaveToPlayerprefs()
    {
        PlayerPrefs.SetInt(KeyUnlockAllTowers, unlockAllTowers ? 1 : 0);
        PlayerPrefs.SetInt(KeyUnlockAllWeapons, unlockAllWeapons ? 1 : 0);
        PlayerPrefs.SetInt(KeyUnlockAllUlti2, unlockAllUlti2 ? 1 : 0);
        PlayerPrefs.SetInt(KeyDesktopInput, desktopInput ? 1 : 0);
        PlayerPrefs.SetInt(KeyUnlockAllMaps, unlockAllMaps ? 1 : 0);
        PlayerPrefs.SetInt(KeyUiTest, uiTest ? 1 : 0);
        PlayerPrefs.SetInt(KeyViewBloodNumber, viewBloodNumber ? 1 : 0);
        PlayerPrefs.SetInt(KeyCustomEnemyWave, customEnemyWave ? 1 : 0);
        PlayerPrefs.SetInt(KeyNumberWave, numberWave);
        PlayerPrefs.SetInt(KeyNumberEnemyOneWave, numberEnemyOneWave);
        PlayerPrefs.SetInt(KeyNumberTowerCanBuy, numberTowerCanBuy);
        PlayerPrefs.SetInt(KeyMaxMapIdUnlocked, maxMapIdUnlocked);
        PlayerPrefs.SetInt(KeyGemNumber, gemNumber);
        PlayerPrefs.SetInt(KeyStarsNumber, starsNumber);
        PlayerPrefs.SetInt(KeyAutoWaving, Autowaving ? 1 : 0);
        PlayerPrefs.SetInt(KeyInfiniteHealth, InfiniteHealth ? 1 : 0);
        PlayerPrefs.SetInt(KeyImmortalEnemy, ImmortalEnemy ? 1 : 0);
    }

    /// <summary>
    /// The int casts truncate slider values; for example, 5.7 becomes 5.
    /// </summary>
    void LoadValueFromUI()
    {
        unlockAllTowers = toggleUnlockAllTower.isOn;
        unlockAllWeapons = toggleUnlockAllWeapon.isOn;
        unlockAllUlti2 = toggleUnlockUlti2.isOn;
        numberTowerCanBuy = (int)sliderNumberTowerCanBuy.value;
        // int.Parse throws on empty or non-numeric text. That aborts Close before ApplyValue and
        // SaveToPlayerprefs run, and the panel stays open.
        gemNumber = int.Parse(inputFieldGem.text);
        starsNumber = int.Parse(inputFieldStar.text);

        unlockAllMaps = toggleUnlockAllMap.isOn;
        maxMapIdUnlocked = (int)sliderMaxMapIdUnlocked.value;

        uiTest = toggleUiTest.isOn;
        customEnemyWave = toggleUseCustomEnemyWave.isOn;
        viewBloodNumber = toggleViewEnemyBlood.isOn;
        numberWave = (int)sliderNumberWave.value;
        numberEnemyOneWave = (int)sliderNumberEnemyOneWave.value;
        // The toggle means "disable", so it is inverted here: toggle on gives Autowaving false.
        Autowaving = ! toggleDisableAutowaving.isOn;
        InfiniteHealth = toggleInfiniteHealth.isOn;
        ImmortalEnemy = toggleImmortalEnemy.isOn;
    }

    /// <summary>
    /// Reverse of LoadValueFromUI: writes the fields into the controls. Setting a Toggle's isOn
    /// raises its change event when the value differs, so if UnlockUlti2_OnValueChanged is wired to
    /// that toggle, it can fire here and rewrite the unlock data.
    /// </summary>
    void SynUiFromValue()
    {
        toggleUnlockAllTower.isOn = unlockAllTowers;
        toggleUnlockAllWeapon.isOn = unlockAllWeapons;
        toggleUnlockUlti2.isOn = unlockAllUlti2;
        // A Slider clamps to its own min and max, so an out-of-range saved value is shown clamped
        // and is then saved clamped on the next Close.
        sliderNumberTowerCanBuy.value = numberTowerCanBuy;
        inputFieldGem.text = gemNumber.ToString();
        inputFieldStar.text = starsNumber.ToString();

        toggleUnlockAllMap.isOn = unlockAllMaps;
        sliderMaxMapIdUnlocked.value = maxMapIdUnlocked;

        toggleUiTest.isOn = uiTest;
        toggleUseCustomEnemyWave.isOn = customEnemyWave;
        toggleViewEnemyBlood.isOn = viewBloodNumber;
        sliderNumberWave.value = numberWave;
        sliderNumberEnemyOneWave.value = numberEnemyOneWave;
        toggleInfiniteHealth.isOn = InfiniteHealth;
        toggleDisableAutowaving.isOn = !Autowaving;
        toggleImmortalEnemy.isOn = ImmortalEnemy;
    }

    /// <summary>
    /// Defaults when a key is missing: every flag is off except Autowaving, six towers can be
    /// bought, the max map id is 1, and every other number is zero.
    /// </summary>
    void LoadPlayerprefs()
    {
        unlockAllTowers = PlayerPrefs.GetInt(KeyUnlockAllTowers, 0) == 1;
        unlockAllWeapons = PlayerPrefs.GetInt(KeyUnlockAllWeapons, 0) == 1;
        unlockAllUlti2 = PlayerPrefs.GetInt(KeyUnlockAllUlti2, 0) == 1;
        desktopInput = PlayerPrefs.GetInt(KeyDesktopInput, 0) == 1;
        unlockAllMaps = PlayerPrefs.GetInt(KeyUnlockAllMaps, 0) == 1;
        uiTest = PlayerPrefs.GetInt(KeyUiTest, 0) == 1;
        viewBloodNumber = PlayerPrefs.GetInt(KeyViewBloodNumber, 0) == 1;
        customEnemyWave = PlayerPrefs.GetInt(KeyCustomEnemyWave, 0) == 1;
        numberWave = PlayerPrefs.GetInt(KeyNumberWave, 0);
        numberEnemyOneWave = PlayerPrefs.GetInt(KeyNumberEnemyOneWave, 0);
        numberTowerCanBuy = PlayerPrefs.GetInt(KeyNumberTowerCanBuy, 6);
        maxMapIdUnlocked = PlayerPrefs.GetInt(KeyMaxMapIdUnlocked, 1);
        gemNumber = PlayerPrefs.GetInt(KeyGemNumber, 0);
        starsNumber = PlayerPrefs.GetInt(KeyStarsNumber, 0);
        Autowaving = PlayerPrefs.GetInt(KeyAutoWaving, 1) == 1;
        InfiniteHealth = PlayerPrefs.GetInt(KeyInfiniteHealth, 0) == 1;
        ImmortalEnemy = PlayerPrefs.GetInt(KeyImmortalEnemy, 0) == 1;
    }

    /// <summary>
    /// Activates the panel first, then reads PlayerPrefs and fills the controls, which discards any
    /// field values that were never saved.
    /// </summary>
    public void Open()
    {
        gameObject.SetActive(true);
        LoadPlayerprefs();
        SynUiFromValue();
    }

    /// <summary>
    /// Order matters here: controls to fields, fields to TestConfig, fields to PlayerPrefs, then
    /// hide. Without LoadValueFromUI, the old field values would be applied and saved.
    /// </summary>
    public void Close()
    {
        LoadValueFromUI();
        ApplyValue();
        SaveToPlayerprefs();
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Acts on the toggle's current state at once, writing or clearing persistent unlock data
    /// immediately. This happens independently of Close and of the unlockAllUlti2 field.
    /// </summary>
    public void UnlockUlti2_OnValueChanged()
    {
        if (toggleUnlockUlti2.isOn)
        {
            UnlockAllUlti2();
        }
        else
        {
            LockAllUlti2();
        }
    }

    void UnlockAllUlti2()
    {
        Debug.Log("unlock all ulti2");
        // Covers indices 0 to 14; the count is fixed here and is not read from game data.
        for (int i = 0; i < 15; i++)
        {
            ReadWriteData.Instance.WriteDataUnlockUlti2(i);
        }
    }

    void LockAllUlti2()
    {
        Debug.Log("lock all ulti2");
        for (int i = 0; i < 15; i++)
        {
            ReadWriteData.Instance.ClearDataUnlockUlti2(i);
        }
    }

    /// <summary>
    /// Writes unlock data for map themes 1 through 3; index 0 is skipped.
    /// </summary>
    void UnLockAllNewMapTheme()
    {
        Debug.Log("unlock all new map theme");
        for (int i = 1; i <= 3; i ++)
        {
            ReadWriteData.Instance.WriteDataUnlockMapTheme(i);
        }
    }

    /// <summary>
    /// Clears the same theme indices, 1 to 3, that UnLockAllNewMapTheme writes.
    /// </summary>
    void LockAllNewMapTheme()
    {
        Debug.Log("lock all new map theme");
        for (int i = 1; i <= 3; i++)
        {
            ReadWriteData.Instance.ClearDataUnlockMapTheme(i);
        }
    }
}
