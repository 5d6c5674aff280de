/*
 * Test hooks that start normal wave 0 or wave 1 on the first SpawnEnemy found in the scene;
 * neither hook is called from this class.
 */
using UnityEngine;
using Middle;
using Gameplay;

public class TestReadDataWave : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

    void StartWave0()
    {
        FindObjectOfType<SpawnEnemy>().StartWaveNormal(0);
    }
    
    void StartWave1()
    {
        FindObjectOfType<SpawnEnemy>().StartWaveNormal(1);
    }
}
