/*
 * Has its own key, so this step passes independently of the other upgrade steps. It needs an unset
 * flag and at least 3 stars, and SaveTutorialPassed stores 1 to end it.
 */
using UnityEngine;

public class TutorialGlobalUpgradeInstruction : TutorialUnit 
{
    const string Key = "TutorialGlobalUpgradeInstructionPassed";
    protected override void SaveTutorialPassed()
    {
        PlayerPrefs.SetInt(Key, 1);
    }

    protected override bool ShouldShowTutorial()
    {
        return PlayerPrefs.GetInt(Key, 0) == 0 && Middle.UserData.Instance.StarCount >= 3;
    }
}
