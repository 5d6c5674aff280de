/*
 * On click, sets the rate flag in config and opens the store page.
 */
using UnityEngine;
using Middle;

namespace WorldMap
{
	public class RateButtonController : ButtonController 
	{
		public override void OnClick ()
		{

			base.OnClick ();
			Config.Instance.Rate = true;
			Application.OpenURL("market://details?id=com.pelvetro.zone.towerdefense.td");

		}
	}
}
