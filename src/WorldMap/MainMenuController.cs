/*
 * Main menu panel. On Start, if the stored back-to-map flag reads 1, it skips straight to the
 * world map view and hides the main and endless menus. The campaign and endless buttons each swap
 * to their panel, play the click sound, and record the chosen mode in the ModeManager singleton.
 */
namespace WorldMap
{
    using Data;
    using MyCustom;
    using UnityEngine;

    public class MainMenuController : NGUIPopupController
    {
        private void Start()
        {
            // Only the exact value 1 triggers the jump. Any other value leaves the main menu
            // showing.
            if (ReadWriteData.Instance.ReadDataBackToWMap() == 1)
            {
                SingletonMonoBehaviour<UIRootController>.Instance.viewMap_TurnOn();
                SingletonMonoBehaviour<UIRootController>.Instance.mainMenu_TurnOff();
                SingletonMonoBehaviour<UIRootController>.Instance.endlessMenu_TurnOff();
            }
        }

        public void onClick_Campaign()
        {
            SingletonMonoBehaviour<UIRootController>.Instance.viewMap_TurnOn();
            SingletonMonoBehaviour<UIRootController>.Instance.mainMenu_TurnOff();
            SingletonMonoBehaviour<UISoundManager>.Instance.PlayClick();
            Middle.ModeManager.Instance.Mode_Campaign();
        }

        public void onClick_Endless()
        {
            SingletonMonoBehaviour<UIRootController>.Instance.endlessMenu_TurnOn();
            SingletonMonoBehaviour<UIRootController>.Instance.mainMenu_TurnOff();
            SingletonMonoBehaviour<UISoundManager>.Instance.PlayClick();
            // Records the mode after the UI swap, so any code reading ModeManager later sees the
            // endless mode.
            Middle.ModeManager.Instance.Mode_Endless();
        }

        public override void Close()
        {
            base.Close();
            // Calls the base close, then hides this object.
            gameObject.SetActive(false);
        }

        public override void Open()
        {
            base.Open();
            gameObject.SetActive(true);
        }

        public bool IsOn()
        {
            return gameObject.activeSelf;
        }
    }
}
