/*
 * Tutorial popup that pauses the battle and shows the blocking panel while open. Closing hides
 * both and deactivates the gameplay UI root.
 */
using UnityEngine;
using Gameplay;
using Middle;

namespace Gameplay
{
	public class GameplayTutorialPopupController : NGUIPopupController
	{
		public override void Open ()
		{
			base.Open ();
			gameObject.SetActive (true);
			CanvasController.Instance.blockingPanel_Open ();
			GameplayManager.Instance.PauseGame ();
		}

		public override void Close ()
		{
			base.Close ();
			gameObject.SetActive (false);
			CanvasController.Instance.blockingPanel_Close ();
			// Resumes at speed 1, not at the GameSpeed the player chose.
			GameplayManager.Instance.UnPauseGame ();
			GameplayManager.Instance.closeUIRoot ();
		}
	}
}
