/*
 * Rewrites game money to the inspector value every frame, undoing spending and applying edits
 * live.
 */
using Gameplay;
using UnityEngine;

public class TestChooseTower : MonoBehaviour {

    public int money = 100;

	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        this.UpdateSetMoney();
    }

    private void UpdateSetMoney()
    {
        GameData.Instance.Money = money;
    }
}
