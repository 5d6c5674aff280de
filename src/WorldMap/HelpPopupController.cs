/*
 * Popup that shows and hides its own GameObject alongside the base open and close logic.
 */
using UnityEngine;

namespace WorldMap
{
	public class HelpPopupController :  NGUIPopupController
	{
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
	}
}
