/*
 * Settings button: opens the settings popup unless the gameplay video is open or the game is over.
 */
using UnityEngine;

namespace Gameplay
{
    public class SettingButtonController : GameplayButtonController
    {
        public override void OnClick()
        {
            base.OnClick();
            // When either condition blocks the popup, the click sound does not play.
            if (!SingletonMonoBehaviour<CanvasController>.Instance.gameplayVideoController.isOpen && !GameData.Instance.IsGameOver)
            {
                // The popup object is activated before Open is called on it.
                SingletonMonoBehaviour<CanvasController>.Instance.settingPopupController.gameObject.SetActive(true);
                SingletonMonoBehaviour<CanvasController>.Instance.settingPopupController.Open();
                SingletonMonoBehaviour<UISoundManager>.Instance.PlayClick();
            }
        }
    }
}
