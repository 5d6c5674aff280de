/*
 * Lets inspector-wired Unity events act as play and stop actions, with isRunning tracking which of
 * the two was called last.
 */
using UnityEngine;

public class UnityAnimation : MonoBehaviour 
{
	[HideInInspector]
	public bool isRunning;

	[SerializeField]
	private UnityEngine.Events.UnityEvent play = new UnityEngine.Events.UnityEvent();

	[SerializeField]
	private UnityEngine.Events.UnityEvent stop = new UnityEngine.Events.UnityEvent();

    public void Play()
	{
		isRunning = true;
		play.Invoke();
	}

	public void Stop()
	{
		isRunning = false;
		stop.Invoke();
	}
}
