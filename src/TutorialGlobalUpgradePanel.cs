/*
 * Shown only while its key reads 0 and StarCount is 3 or more. Once SaveTutorialPassed writes 1,
 * the step no longer qualifies.
 */
using UnityEngine;

public class TutorialGlobalUpgradePanel : TutorialUnit 
{
    const string Key = "TutorialGlobalUpgradePanelPassed";
    protected override void SaveTutorialPassed()
    {
        PlayerPrefs.SetInt(Key, 1);
    }

    protected override bool ShouldShowTutorial()
    {
        return PlayerPrefs.GetInt(Key, 0) == 0 && Middle.UserData.Instance.StarCount >= 3;
    }
}
