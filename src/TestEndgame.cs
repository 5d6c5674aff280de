/*
 * Opens the end-game popup for the chosen battle status when OnClick is called.
 */
using Gameplay;
using UnityEngine;

public class TestEndgame : MonoBehaviour {

	public BattleStatus battleStatus;

	public void OnClick () {
		this.ShowEndgame ();
	}

	private void ShowEndgame(){
        CanvasController.Instance.endGamePupupController.Init(this.battleStatus);
	}
}
