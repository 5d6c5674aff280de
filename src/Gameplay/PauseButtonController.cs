/*
 * Pause toggle button: a click flips the pause state through the gameplay manager, then redraws
 * the icons from GameData.IsPause and plays the click sound.
 */
using UnityEngine;
using DG.Tweening;

namespace Gameplay
{
    public class PauseButtonController : GameplayButtonController
    {
        [SerializeField]
        private GameObject pauseIcon;

        [SerializeField]
        private GameObject resumeIcon;

        public override void OnClick()
        {
            base.OnClick();
            SingletonMonoBehaviour<GameplayManager>.Instance.TonglePauseGame();
            SetIcon();
            SingletonMonoBehaviour<UISoundManager>.Instance.PlayClick();
        }

        public void SetIcon()
        {
            // The flag is read after the toggle, so the icons show the new state; the resume
            // icon's tween plays only while paused and is held otherwise.
            bool isPause = GameData.Instance.IsPause;
            pauseIcon.SetActive(!isPause);
            resumeIcon.SetActive(isPause);
            if (isPause)
            {
                resumeIcon.GetComponent<DOTweenAnimation>().DOPlay();
            }
            else
            {
                resumeIcon.GetComponent<DOTweenAnimation>().DOPause();
            }
        }
    }
}
