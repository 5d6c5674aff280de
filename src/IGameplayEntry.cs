/*
 * A component whose Start and Update do nothing.
 */
using UnityEngine;

public class IGameplayEntry : MonoBehaviour
{
    void Start () 
	{
	}
	
	void Update () 
	{
		
	}
}
