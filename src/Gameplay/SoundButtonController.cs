/*
 * Sound toggle button. GetValue loads Config.Sound. After the base toggle, OnClick writes status
 * back to Config.Sound.
 */
using Middle;
using UnityEngine;
using UnityEngine.UI;

namespace Gameplay
{
    public class SoundButtonController : SettingButton
    {
        protected override void GetValue()
        {
            base.GetValue();
            status = Config.Instance.Sound;
        }

        public override void OnClick()
        {
            base.OnClick();
            Config.Instance.Sound = status;
        }
    }
}
