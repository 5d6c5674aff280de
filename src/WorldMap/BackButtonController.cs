/*
 * Back button with two navigation actions. One loads the main menu scene and plays the back sound.
 * The other swaps the UIRootController views from the world map to the main menu. The click itself
 * only runs the base behaviour.
 */
using Data;
using MyCustom;
using GALDETRO.Core;
using GALDETRO.Core.PlatformSpecific;

namespace WorldMap
{
    using UnityEngine;

    public class BackButtonController : ButtonController
    {
        public override void OnClick()
        {
            base.OnClick();
        }

        public void BackToStartScreen()
        {
            // The scene name comes from the enum member's name through ToString.
            GameApplication.Instance.LoadScene(GameScene.mainmenu.ToString());
            SingletonMonoBehaviour<UISoundManager>.Instance.PlayBack();
        }

        public void BackToMainMenu()
        {
            SingletonMonoBehaviour<UIRootController>.Instance.mainMenu_TurnOn();
            SingletonMonoBehaviour<UIRootController>.Instance.viewMap_TurnOff();
        }
    }
}
