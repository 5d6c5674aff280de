/*
 * Vibration toggle button. GetValue loads Config.Vibration. After the base toggle, OnClick writes
 * status back to Config.Vibration.
 */
using Middle;
using UnityEngine;
using UnityEngine.UI;

namespace Gameplay
{
    public class VibrationButtonController : SettingButton
    {
        protected override void GetValue()
        {
            base.GetValue();
            status = Config.Instance.Vibration;
        }

        public override void OnClick()
        {
            base.OnClick();
            Config.Instance.Vibration = status;
        }
    }
}
