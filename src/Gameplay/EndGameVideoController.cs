/*
 * Countdown popup shown when the player loses. Init opens it, which pauses the game and closes the
 * main canvas. It then starts a countdown from countdownTimeOrigin seconds and shows the diamonds
 * collected. Update counts down on unscaled time. Reaching zero closes the popup and reports the
 * player dead, unless StopCountDown ends the count first.
 */
using System;

using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Gameplay
{
    public class EndGameVideoController : GameplayPopupController
    {
        [SerializeField]
        private Text gemText;

        [SerializeField]
        private Image countdownImage;
        private float countdownImageValue;

        [SerializeField]
        private Text countdownText;

        /// <summary>
        /// Starting count in seconds; it must be above zero, since the fill rate divides by it.
        /// </summary>
        [SerializeField]
        private float countdownTimeOrigin;
        private float countdownTimeValue;

        private bool startCountdown;

        private float delayTimeToOpen = 1f;

        // Update is called once per frame
        void Update()
        {
            if (!startCountdown)
                return;
            // The check comes before the count, so the frame after the value reaches zero ends it.
            if (IsTimeUp())
            {
                OutOfTime();
                return;
            }
            // Unscaled delta keeps the countdown running even when Time.timeScale is 0.
            countdownTimeValue = Mathf.MoveTowards(countdownTimeValue, 0f, Time.unscaledDeltaTime);
            // The fill drops by 1/countdownTimeOrigin per second, so it empties together with the
            // time. With 5 seconds, after 2 seconds the time is 3 and the fill is 0.6.
            countdownImageValue = Mathf.MoveTowards(countdownImageValue, 0f, Time.unscaledDeltaTime / countdownTimeOrigin);
            DisplayCountdown();
        }

        public void Init()
        {
            Open();
            InitValueCountdown();
            CloseAnyPopup();
            DisplayGemEarned();
            StopBackgroundMusic();
        }

        private void InitValueCountdown()
        {
            countdownImageValue = 1f;
            countdownTimeValue = countdownTimeOrigin;
            startCountdown = true;
        }

        internal void StopCountDown()
        {
            startCountdown = false;
        }

        private void DisplayCountdown()
        {
            countdownImage.fillAmount = countdownImageValue;
            // The cast truncates, so 2.7 shows 2 and the last second shows 0.
            countdownText.text = ((int)countdownTimeValue).ToString();
        }

        private void DisplayGemEarned()
        {
            gemText.text = "You have earned " + Convert.ToString(GameData.Instance.ColectedDiamonds);
        }

        private bool IsTimeUp()
        {
            return countdownTimeValue <= 0f;
        }

        private void OutOfTime()
        {
            Debug.Log("out of time!");
            // Clearing the flag first keeps Update from calling OutOfTime again.
            startCountdown = false;
            SingletonMonoBehaviour<GameplayManager>.Instance.UnPauseGame();
            // Close also reopens the main canvas before PlayerDead is reported.
            Close();
            SingletonMonoBehaviour<GameplayManager>.Instance.PlayerDead();
        }

        private void CloseAnyPopup()
        {
            if (SingletonMonoBehaviour<CanvasController>.Instance.upgradeTowerPopupController.isOpen)
                SingletonMonoBehaviour<CanvasController>.Instance.upgradeTowerPopupController.ClosePopup();

            if (SingletonMonoBehaviour<CanvasController>.Instance.groupChooseController.isIn)
                SingletonMonoBehaviour<CanvasController>.Instance.groupChooseController.Hide();
        }

        private void StopBackgroundMusic()
        {
            SingletonMonoBehaviour<GameplayBackgroundMusic>.Instance.StopBackgroundMusic();
        }

        private void InvokeOpen()
        {
            // Schedules Open after delayTimeToOpen, which is one second.
            CustomInvoke(Open, delayTimeToOpen);
        }

        public override void Open()
        {
            base.Open();

            gameObject.SetActive(true);

            SingletonMonoBehaviour<CanvasController>.Instance.Close();

            SingletonMonoBehaviour<GameplayManager>.Instance.PauseGame();
        }

        public override void Close()
        {
            base.Close();

            gameObject.SetActive(false);

            SingletonMonoBehaviour<CanvasController>.Instance.Open();

            SingletonMonoBehaviour<GameplayManager>.Instance.UnPauseGame();
        }
    }
}
