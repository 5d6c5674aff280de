/*
 * Tutorial step shown while its own PlayerPrefs flag is 0 and the player has at least 3 stars.
 * Saving stores 1, after which ShouldShowTutorial returns false.
 */
using UnityEngine;

public class TutorialGlobalUpgradeButton : TutorialUnit 
{
    const string Key = "TutorialGlobalUpgradeButtonPassed";
    protected override void SaveTutorialPassed()
    {
        PlayerPrefs.SetInt(Key, 1);
    }

    protected override bool ShouldShowTutorial()
    {
        return PlayerPrefs.GetInt(Key, 0) == 0 && Middle.UserData.Instance.StarCount >= 3;
    }
}
