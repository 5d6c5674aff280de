/*
 * A button that, after the base click handling, opens the mission popup held by the UI root
 * singleton.
 */
using UnityEngine;

namespace WorldMap
{
    public class MissionButtonController : ButtonController
    {
        public override void OnClick()
        {
            base.OnClick();
            SingletonMonoBehaviour<UIRootController>.Instance.missionPopupController.Open();
        }
    }

}
