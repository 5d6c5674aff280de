/*
 * Logs Application.persistentDataPath once at start so a tester can find the saved files on the
 * device.
 */
using UnityEngine;
using Data;
using Middle;

public class TestPersistentDataPath : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		Debug.LogFormat("TestPersistentDataPath: {0}", Application.persistentDataPath);
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
