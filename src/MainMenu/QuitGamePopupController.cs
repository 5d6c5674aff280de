/*
 * A quit confirmation popup that shows or hides its GameObject on top of the base
 * PopupController's open and close. Yes quits the application and No closes the popup.
 */
using UnityEngine;

namespace MainMenu
{
	public class QuitGamePopupController : PopupController 
	{
		public override void Close ()
		{
			base.Close();
			this.gameObject.SetActive(false);
		}

		public override void Open ()
		{
			base.Open();
			this.gameObject.SetActive(true);
		}

		public void OnClickNoButton()
		{
			Debug.Log("Close quit!");
			Close();
		}

		public void OnClickYesButton()
		{
			Debug.Log("Quit");
			// Application.Quit has no effect when running inside the editor.
			Application.Quit();
		}
	}
}
