/*
 * Quit button: a click switches the settings popup to its quit confirmation and plays the click
 * sound. Leaving happens only if the player confirms.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Gameplay
{
    public class QuitButtonController : GameplayButtonController
    {
        public override void OnClick()
        {
            base.OnClick();
            SingletonMonoBehaviour<CanvasController>.Instance.settingPopupController.ShowConfirmQuit();
            SingletonMonoBehaviour<UISoundManager>.Instance.PlayClick();
        }
    }
}
