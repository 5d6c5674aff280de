/*
 * Logs the level that BulletTagProcess returns for a sample bullet tag at start.
 */
using UnityEngine;

public class TestGameObjectTag : MonoBehaviour {

	void Start () {
        Debug.Log(GameObjectTag.BulletTagProcess("bullet_0000").level);
    }
    
    void Update () {
		
	}
}
