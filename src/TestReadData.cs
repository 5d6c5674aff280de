/*
 * Debug helpers that print values from the config, user and parameter singletons to the console.
 * Start schedules only PrintStar, through Invoke with zero delay, and the other printers are not
 * called from this class.
 */
using UnityEngine;
using Data;
using Middle;

public class TestReadData : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
        Invoke ("PrintStar", 0);
	}
    void PrintUnitParameter()
    {
        var weapon = 2;
        var level = 5;
    }
    void PrintConfigData()
    {
        Debug.Log("Sound: " + Config.Instance.Sound);
        Debug.Log("Music: " + Config.Instance.Music);
        Debug.Log("BlockAds: " + Config.Instance.BlockAds);
    }
    void PrintUserData()
    {
        // The loop asks UserData for the tower count first, so it covers exactly the indices that
        // UserData reports.
        var towerCount = UserData.Instance.GetTowerCount();
        for (var i = 0; i < towerCount; i++)
        {
            Debug.Log ("Tower " + i + ": " + UserData.Instance.GetTowerUnlockStatus(i));
        }
    }
    void PrintWorldMap()
    {
        // Reads map indices 0 to 9; the count is fixed here and is not read from the parameter
        // data.
        for (var i = 0; i < 10; i++)
        {
            Debug.Log("name: " + Parameter.WorldMapParameter.Instance.GetMapInfo(i).name);
            Debug.Log("desc: " + Parameter.WorldMapParameter.Instance.GetMapInfo(i).description);
        }
    }
    void PrintStar()
    {
        Debug.Log("star: " + Parameter.StarParameter.Instance.GetStar(2, 96));
    }
}
