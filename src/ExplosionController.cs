/*
 * Removes its game object timeLife seconds after Start, provided timeLife is above zero.
 */
using UnityEngine;

public class ExplosionController : MonoBehaviour {

	public float timeLife = 5.0f;

	public ExplosionController()
	{

	}

	// Use this for initialization
	public void Start () {
		if (timeLife > 0.0f)
		{
			Object.Destroy (gameObject, timeLife);
		}
	}
	
}
