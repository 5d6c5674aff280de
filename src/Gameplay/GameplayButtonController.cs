/*
 * Base for battle buttons: a click or press sets GameData.isTouchButton, and a press also cancels
 * the current weapon selection.
 */
using UnityEngine;

namespace Gameplay
{
	public class GameplayButtonController : MonoBehaviour
	{
		protected enum ButtonStatus
		{
			Available,
			Confirm
		}

		public virtual void OnClick ()
		{
			GameData.Instance.isTouchButton = true;
		}

		public virtual void OnMouseDown ()
		{
			GameData.Instance.isTouchButton = true;
			WeaponChooseController.Instance.CancelSelect ();
		}
	}
}
