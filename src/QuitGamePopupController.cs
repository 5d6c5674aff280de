/*
 * Quit-confirmation popup that hides on No or on a click outside it, and exits the application on
 * Yes.
 */
using UnityEngine;

public class QuitGamePopupController : PopupController {

	public override void Close ()
	{
		base.Close ();
		gameObject.SetActive (false);
	}

	public override void Open ()
	{
		base.Open ();
		gameObject.SetActive (true);
	}

	protected override void OnClickOutsideUp ()
	{
		base.OnClickOutsideUp ();
		Close ();
	}

	public void OnClickNoButton()
	{
		Close();
	}

	public void OnClickYesButton()
	{
		Debug.Log("Quit");
		Application.Quit ();
	}
}
