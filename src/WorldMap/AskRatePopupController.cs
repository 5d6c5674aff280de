/*
 * Rating prompt with three choices. Each one plays a click sound, closes the popup and changes
 * Config values that govern future prompts.
 */
using UnityEngine;
using Middle;
using Data;
namespace WorldMap
{
    public class AskRatePopupController : NGUIPopupController
    {
        public override void Close()
        {
            base.Close();
            gameObject.SetActive(false);
        }

        public override void Open()
        {
            base.Open();
            gameObject.SetActive(true);
        }

        public override void OnClick()
        {
            base.OnClick();
            Close();
        }

        public void OnClickRateButton()
        {
            // Rate is set before the store link opens, so it is stored even if the player comes
            // back without rating.
            Config.Instance.Rate = true;
            SingletonMonoBehaviour<UISoundManager>.Instance.PlayClick();
            Application.OpenURL("market://details?id=com.pelvetro.invasion.towerdefense");
            Close();
        }

        public void OnClickRemindLateButton()
        {
            // Pushes the next prompt three games later by adding 3 to the stored count; for
            // example, 5 becomes 8.
            Config.Instance.NextRatePopupGamesCount += 3;
            SingletonMonoBehaviour<UISoundManager>.Instance.PlayClick();
            Close();
        }

        public void OnClickNoButton()
        {
            // Declining sets the same Rate flag as rating does, plus a count far above any likely
            // game total.
            Config.Instance.NextRatePopupGamesCount = 999999;
            Config.Instance.Rate = true;
            SingletonMonoBehaviour<UISoundManager>.Instance.PlayClick();
            Close();
        }
    }
}
