/*
 * Settings popup that toggles its GameObject on open and close. Any click routed here closes it.
 */
using UnityEngine;

namespace WorldMap
{
	public class SettingPopupController : NGUIPopupController 
	{
		public void openHelpPanel()
		{
			SingletonMonoBehaviour<UISoundManager>.Instance.PlayClick();
			SingletonMonoBehaviour<UIRootController>.Instance.helpPopupController.Open();
			Close();
		}


		public override void Open ()
		{
			base.Open ();
			this.gameObject.SetActive(true);
		}

		public override void Close ()
		{
			base.Close ();
			this.gameObject.SetActive(false);
		}

		/// <summary>
		/// Replaces the base click behaviour so that a click simply closes the popup.
		/// </summary>
		public override void OnClick ()
		{
			Close();
		}

	}
}
