/*
 * Opens the wiki popup when the world-map wiki button is clicked.
 */
using UnityEngine;

namespace WorldMap
{
	public class WikiButtonController : ButtonController
	{

		public override void OnClick()
		{
			base.OnClick();
            UIRootController.Instance.wikiPopupController.Open();
		}
	}
}
