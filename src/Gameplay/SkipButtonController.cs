/*
 * Skip button on the countdown popup. It stops the countdown so it cannot expire, closes the
 * popup, unpauses the game and reports the player dead.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Gameplay
{
    public class SkipButtonController : ButtonController
    {
        [SerializeField]
        private EndGameVideoController endGameVideoController;

        public override void OnClick()
        {
            base.OnClick();

            endGameVideoController.StopCountDown();
            endGameVideoController.Close();
            SingletonMonoBehaviour<GameplayManager>.Instance.UnPauseGame();
            SingletonMonoBehaviour<GameplayManager>.Instance.PlayerDead();
        }
    }
}
