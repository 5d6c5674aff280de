/*
 * Battle popup base: opening sets GameData.isAPopupOpen and plays the open sound; closing only
 * calls PopupController.
 */
using UnityEngine;
using Gameplay;

namespace Gameplay
{
	public class GameplayPopupController : PopupController
	{
		/// <summary>
		/// GameplayManager reads both flags to decide whether Escape opens or closes the settings
		/// popup.
		/// </summary>
		public bool isOpenComplete = false;

		public bool isCloseComplete = false;

		public override void Open ()
		{
			base.Open ();
			GameData.Instance.isAPopupOpen = true;
			SingletonMonoBehaviour<UISoundManager>.Instance.PlayOpen ();
		}

		public override void Close ()
		{
			base.Close ();
		}
	}
}
