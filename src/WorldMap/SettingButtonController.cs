/*
 * Button that runs the base click handling, then toggles the settings popup held by
 * UIRootController.
 */
using Data;
using MyCustom;
using GALDETRO.Core;
using UnityEngine;

namespace WorldMap
{
    public class SettingButtonController : ButtonController
    {
        public override void OnClick()
        {
            base.OnClick();
            SingletonMonoBehaviour<UIRootController>.Instance.settingPopupController.Toggle();
        }
    }
}
