/*
 * Button that, after the base click handling, toggles the upgrade popup held by the UI root
 * singleton.
 */
using UnityEngine;
using WorldMap;

namespace WorldMap
{
	public class UpgradePopupButtonController : ButtonController
	{
	    public override void OnClick ()
	    {
	        base.OnClick();
            SingletonMonoBehaviour<UIRootController>.Instance.upgradePopupController.Toggle();
	    }
	}
}
