/*
 * Music toggle button. GetValue loads the stored Music flag. After the base toggle, OnClick writes
 * status back to Config.Music.
 */
using Middle;
using UnityEngine;
using UnityEngine.UI;

namespace Gameplay
{
    public class MusicButtonController : SettingButton
    {
        protected override void GetValue()
        {
            base.GetValue();
            status = Config.Instance.Music;
        }

        public override void OnClick()
        {
            base.OnClick();

            Config.Instance.Music = status;
        }
    }
}
