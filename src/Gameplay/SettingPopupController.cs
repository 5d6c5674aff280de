/*
 * Pause and settings popup with two views: the normal controls, and a yes/no confirmation for
 * quitting or restarting. Open plays a scale and blur animation, pauses the game and remembers
 * whether it was already paused. Close reverses the animation and unpauses only if it was not. The
 * flags isOpenComplete and isCloseComplete accept a close only after the open animation has
 * finished, and an open only after the close animation has finished. Confirming Yes clears the
 * pause flag, then either reloads the level or resets game data and loads the world map.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Gameplay
{
    public class SettingPopupController : GameplayPopupController
    {
        private const string ConfirmQuitMessage = "Do you want to QUIT?";
        private const string ConfirmRestartMessage = "Do you want to RESTART mission?";

        [SerializeField]
        private GameObject nomalComponent;

        [SerializeField]
        private GameObject confirmComponent;

        [SerializeField]
        private Text confirmMessage;

        [SerializeField]
        private GameObject group;

        [SerializeField]
        private Image blur;

        private enum ConfirmType
        {
            QuitGame,
            RestartGame
        }

        private ConfirmType confirmType;

        /// <summary>
        /// Pause state seen when the popup opened. If the player had already paused with the pause
        /// button, Close leaves the game paused.
        /// </summary>
        private bool ispaused = false;

        protected override void OnClickOutsideUp()
        {
            base.OnClickOutsideUp();
            Close();
        }
        /// <summary>
        /// A Y scale of 0 hides the group until the first open. ResetValue allows an open and
        /// blocks a close.
        /// </summary>
        private void Awake()
        {
            group.transform.localScale = new Vector3(1, 0, 0);
            ResetValue();
        }

        public override void Open()
        {
            base.Open();
            // Calls made before the previous close finished are ignored, after base.Open has run.
            if (!isCloseComplete)
                return;

            isCloseComplete = false;

            // This must be read before PauseGame below, or it would always be true.
            ispaused = GameData.Instance.IsPause;

            OpenAnimation();
            ShowNomal();

            SingletonMonoBehaviour<GameplayManager>.Instance.PauseGame();

            SingletonMonoBehaviour<CanvasController>.Instance.pauseButtonController.SetIcon();
        }

        public override void Close()
        {
            base.Close();
            // Calls made before the open animation finished are ignored, after base.Close has run.
            if (!isOpenComplete)
                return;

            isOpenComplete = false;

            if (!ispaused)
                SingletonMonoBehaviour<GameplayManager>.Instance.UnPauseGame();

            CloseAnimation();
            SingletonMonoBehaviour<UISoundManager>.Instance.PlayClose();

            SingletonMonoBehaviour<CanvasController>.Instance.pauseButtonController.SetIcon();
        }

        /// <summary>
        /// Skips the open guard, the unpause and the close sound, and only runs the close
        /// animation.
        /// </summary>
        public void CloseWhenRestart()
        {
            base.Close();
            CloseAnimation();
        }

        public void OnClickConfirmYes()
        {
            // The pause flag is cleared before the game leaves the scene or reloads.
            GameData.Instance.IsPause = false;
            switch (confirmType)
            {
                case ConfirmType.QuitGame:
                    Quit();
                    break;

                case ConfirmType.RestartGame:
                    Restart();
                    break;

                default:
                    break;
            }
            SingletonMonoBehaviour<UISoundManager>.Instance.PlayConfirm();
        }

        public void OnClickConfirmNo()
        {
            ShowNomal();
            SingletonMonoBehaviour<UISoundManager>.Instance.PlayBack();
        }

        /// <summary>
        /// The type is set before ShowConfirm, because the message is chosen from it.
        /// </summary>
        public void ShowConfirmRestart()
        {
            confirmType = ConfirmType.RestartGame;
            ShowConfirm();
        }

        public void ShowConfirmQuit()
        {
            confirmType = ConfirmType.QuitGame;
            ShowConfirm();
        }

        private void SetConfirmMessage()
        {
            switch (confirmType)
            {
                case ConfirmType.QuitGame:
                    confirmMessage.text = ConfirmQuitMessage;
                    break;

                case ConfirmType.RestartGame:
                    confirmMessage.text = ConfirmRestartMessage;
                    break;

                default:
                    break;
            }
        }

        private void OpenAnimation()
        {
            gameObject.SetActive(true);
            transform.DOKill();
            Sequence sequence = DOTween.Sequence();
            // Passing true makes the sequence ignore Unity's time scale, so it runs even when
            // Time.timeScale is zero.
            sequence.SetUpdate(true);
            // The scale takes 0.15 s and the blur fade takes 0.5 s. The sequence completes at 0.5
            // s, so Close is ignored until then.
            sequence.Append(group.transform.DOScaleY(1f, 0.15f));
            sequence.Join(blur.DOFade(0.5f, 0.5f));
            sequence.OnComplete(OnOpenComplete);
        }

        private void CloseAnimation()
        {
            transform.DOKill();
            Sequence sequence = DOTween.Sequence();
            sequence.SetUpdate(true);
            // The scale takes 0.1 s and the blur fade takes 1 s, so the popup deactivates and can
            // reopen only after 1 s.
            sequence.Append(group.transform.DOScaleY(0f, 0.1f));
            sequence.Join(blur.DOFade(0f, 1f));
            sequence.OnComplete(OnCloseComplete);
        }

        private void Restart()
        {
            SingletonMonoBehaviour<GameplayManager>.Instance.Reload();
            CloseWhenRestart();
        }

        private void Quit()
        {
            GameData.Instance.ResetGameData();

            switch (Middle.ModeManager.Instance.gameMode)
            {
                case GameMode.CampaignMode:
                    Data.ReadWriteData.Instance.WriteDataBackToWMap();
                    break;

                case GameMode.EndlessMode:
                    Data.ReadWriteData.Instance.WriteDefaultDataBackToWMap();
                    break;
            }
            // The coroutine runs on this component, so the popup object must stay active until the
            // scene loads.
            StartCoroutine(GameApplication.Instance.IELoadScene("worldmap"));
        }

        private void ShowNomal()
        {
            nomalComponent.SetActive(true);
            confirmComponent.SetActive(false);
        }

        private void ShowConfirm()
        {
            SetConfirmMessage();
            nomalComponent.SetActive(false);
            confirmComponent.SetActive(true);
        }

        private void OnCloseComplete()
        {
            // Deactivation and ResetValue happen only here, when the close animation ends.
            isCloseComplete = true;
            gameObject.SetActive(false);
            ResetValue();
        }

        private void OnOpenComplete()
        {
            isOpenComplete = true;
        }
        /// <summary>
        /// Returns the guards to their starting state: an open is allowed and a close is not.
        /// </summary>
        private void ResetValue()
        {
            isCloseComplete = true;
            isOpenComplete = false;
        }
    }
}
