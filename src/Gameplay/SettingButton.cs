/*
 * On/off button for one Config flag, chosen by settingVariable: Music, Sound or Vibration. The
 * status property reads and writes that flag directly, with _status as a mirror. Start loads the
 * value and draws it. Each click reads the flag again, writes its negation and redraws. Subclasses
 * hook in through GetValue and by extending OnClick.
 */
using Middle;
using UnityEngine;
using UnityEngine.UI;

namespace Gameplay
{
    [RequireComponent(typeof(Button))]
    public class SettingButton : GameplayButtonController
    {
        public enum SettingVariable
        {
            Music,
            Sound,
            Vibration
        }

        public SettingVariable settingVariable;

        public Text statusText;
        public Image imageOff;
        public Image imageOn;

        /// <summary>
        /// _status only mirrors the last read or write; the getter always reads Config again.
        /// </summary>
        public bool _status = false; //true is on, false is off
        public bool status
        {
            // settingVariable decides which Config flag this property reads and writes.
            get
            {
                switch (settingVariable)
                {
                    case SettingVariable.Music:
                        _status = Config.Instance.Music;
                        break;

                    case SettingVariable.Sound:
                        _status = Config.Instance.Sound;
                        break;

                    case SettingVariable.Vibration:
                        _status = Config.Instance.Vibration;
                        break;
                }
                return _status;
            }
            set
            {
                _status = value;

                switch (settingVariable)
                {
                    case SettingVariable.Music:
                        Config.Instance.Music = _status;
                        break;

                    case SettingVariable.Sound:
                        Config.Instance.Sound = _status;
                        break;

                    case SettingVariable.Vibration:
                        Config.Instance.Vibration = _status;
                        break;
                }
            }
        }

        /// <summary>
        /// Draws the stored state once, before any click.
        /// </summary>
        protected virtual void Start()
        {
            GetValue();
            ShowStatus();
        }

        private void ShowStatus()
        {
            if (status)
            {
                TurnOn();
            }
            else
            {
                TurnOff();
            }
        }

        public override void OnClick()
        {
            base.OnClick();
            GetValue();
            // The getter reads the current flag and the setter stores its negation. For example,
            // Music true becomes false and the button switches to the off look.
            status = !status;
            ShowStatus();
        }

        /// <summary>
        /// The base version does nothing; subclasses load their flag here.
        /// </summary>
        protected virtual void GetValue() { }

        public virtual void TurnOn()
        {
            statusText.text = "ON";
            statusText.color = Color.white;
            // On state: the off overlay is hidden and the on image is fully opaque.
            imageOff.gameObject.SetActive(false);
            imageOn.color = new Color(1f, 1f, 1f, 1f);
        }

        public virtual void TurnOff()
        {
            statusText.text = "OFF";
            statusText.color = new Color(0.93333334f, 0.3882353f, 0.3764706f); //red
            imageOff.gameObject.SetActive(true);
            // Alpha 0 hides the on image while its object stays active.
            imageOn.color = new Color(1f, 1f, 1f, 0f);
        }
    }
}
