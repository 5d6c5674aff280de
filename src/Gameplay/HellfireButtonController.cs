/*
 * Drives the button for the charged special attack. UpdateStatusButton sets the fill and the ready
 * indicator, and a click forwards the attack to the current upgrade popup only when it is ready.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Gameplay
{
    public class HellfireButtonController : GameplayButtonController
    {
        // Text of Label of this button
        [SerializeField]
        private Text buttonLabel;

        // Fill time image
        [SerializeField]
        private Image fillImage;

        // Ready image
        [SerializeField]
        private GameObject readyImage;

        /// <summary>
        /// This is false until UpdateStatusButton is called with enable true, so clicks before then
        /// do nothing beyond the base handling.
        /// </summary>
        private bool canHellfire = false;

        Image buttonImage;

        private void Awake()
        {
            buttonImage = GetComponent<Image>();
        }

        public override void OnClick()
        {
            base.OnClick();
            // The base click handling always runs, and the attack goes out only when the button
            // was last marked ready.
            if (canHellfire)
            {
                UpgradeTowerPopupController.Current.OnHellfire();
            }
        }

        public void UpdateStatusButton(bool enable, float hellFirePercent)
        {
            if (enable)
            {
                CanHellfire();
            }
            else
            {
                CannotHellfire();
            }

            // The percent runs from 0 to 100 and becomes Image's 0 to 1 fill range, so 50 gives
            // 0.5. The fill updates whether or not the attack is enabled.
            fillImage.fillAmount = hellFirePercent / 100;
        }

        void CanHellfire()
        {
            canHellfire = true;
            readyImage.SetActive(true);
            Debug.Log("Can hellfire");
        }

        void CannotHellfire()
        {
            canHellfire = false;
            readyImage.SetActive(false);
            Debug.Log("Can not hellfire");
        }
    }
}
