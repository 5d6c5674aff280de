using UnityEngine;

/// <summary>
/// Component whose Start and Update are both empty, so it does nothing.
/// </summary>
public class NewBehaviourScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
