/*
 * Shows its tutorial step only while its PlayerPrefs flag is 0; once SaveTutorialPassed sets the
 * flag to 1, the step is no longer shown.
 */
using UnityEngine;

public class TutorialSelectTowers : TutorialUnit 
{
    const string Key = "TutorialSelectTowersPassed";
    protected override void SaveTutorialPassed()
    {
        PlayerPrefs.SetInt (Key, 1);
    }

    protected override bool ShouldShowTutorial()
    {
        return PlayerPrefs.GetInt(Key, 0) == 0;
    }
}
