/*
 * Tutorial step shown until SaveTutorialPassed stores 1 under its key. Unlike the upgrade steps,
 * it has no star requirement.
 */
using UnityEngine;

public class TutorialSelectMap : TutorialUnit 
{
    const string Key = "TutorialSelectMapPassed";
    protected override void SaveTutorialPassed()
    {
        PlayerPrefs.SetInt (Key, 1);
    }

    protected override bool ShouldShowTutorial()
    {
        return PlayerPrefs.GetInt(Key, 0) == 0;
    }
}
