/*
 * Shows the wave tutorial hint and an arrow that can be moved to a given position. On Start, the
 * hint text is typed out letter by letter.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class TutorialManager : SingletonMonoBehaviour<TutorialManager> {

	public GameObject startWaveMessage;
	public GameObject arrow;

	public string startWave = "Tap this button   to start the wave.";


	// Use this for initialization
	void Start () 
	{
		DoText();
	}

	public void ShowArrow()
	{
		arrow.SetActive(true);
	}

	public void ShowArrow(Vector3 pos)
	{
		ShowArrow();
		arrow.transform.position = pos;
	}

	public void HideArrow()
	{
		arrow.SetActive(false);
	}

	public void HideAll()
	{
		gameObject.SetActive(false);
	}

	public void DoText()
	{
		startWaveMessage.GetComponent<Text>().text = string.Empty;
		// The text is cleared first so the tween types from empty, over 4 seconds, after a
		// 2-second delay.
		startWaveMessage.GetComponent<Text>().DOText(startWave, 4).SetDelay(2);
	}
}
