/*
 * Popup that runs the base open and close and also shows or hides its own GameObject.
 */
using UnityEngine;

namespace WorldMap
{
	public class UpgradeTutorialPopupController : NGUIPopupController {
	    public override void Open()
	    {
	        base.Open();
	        gameObject.SetActive(true);
	    }

	    public override void Close()
	    {
	        base.Close();
	        gameObject.SetActive(false);
	    }
	}
}
