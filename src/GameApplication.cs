/*
 * Moves between the gameplay, world map and main menu scenes by name, with an optional loading
 * screen shown before the switch.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class GameApplication {

	private static GameApplication instance;

	public static string GameplaySceneName = "gameplay";
	public static string WorldMapSceneName = "worldmap";
	public static string MainMenuSceneName = "mainmenu";
	
	public static GameApplication Instance
	{
		get
		{
			if (instance == null) {
				instance = new GameApplication ();
			}
			return instance;
		}
	}

	/// <summary>
	/// Must be started as a coroutine. The time scale is reset first because WaitForSeconds counts
	/// scaled time, so a paused game at scale 0 would never get past the wait.
	/// </summary>
	public IEnumerator IELoadScene(string levelName)
	{
		Time.timeScale=1;
		Loading.Instance.ShowLoading ();
		yield return new WaitForSeconds(Loading.Instance.timeShow);
		LoadScene (levelName);
	}

	public void LoadScene(string levelName)
	{
		SceneManager.LoadScene (levelName);
	}

	public void ReloadCurrentScene()
	{
		Loading.Instance.Reload ();
	}
}
