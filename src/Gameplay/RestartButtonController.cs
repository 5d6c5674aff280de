/*
 * Restart button: a click switches the settings popup to its restart confirmation and plays the
 * click sound. Nothing reloads until the player confirms.
 */
using UnityEngine.SceneManagement;

namespace Gameplay
{
    public class RestartButtonController : GameplayButtonController
    {
        public override void OnClick()
        {
            base.OnClick();
            SingletonMonoBehaviour<CanvasController>.Instance.settingPopupController.ShowConfirmRestart();
            SingletonMonoBehaviour<UISoundManager>.Instance.PlayClick();
        }
    }
}
