/*
 * Sets the application's target frame rate on Awake from a serialized value, 60 by default.
 */
using UnityEngine;

public class SetTargetFrameRate : MonoBehaviour {
	[SerializeField]
	int targetFrameRate = 60;

	public void Awake()
	{
		Application.targetFrameRate = targetFrameRate;
	}
}
