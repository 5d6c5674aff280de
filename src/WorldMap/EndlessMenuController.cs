/*
 * Popup that lists the endless map buttons. Open activates the popup and re-runs Init on every
 * button, so lock states reflect the current player data each time. The back and leaderboard
 * actions swap panels through UIRootController.
 */
namespace WorldMap
{
    using Data;
    using MyCustom;
    using UnityEngine;
    using System.Collections.Generic;

    public class EndlessMenuController : NGUIPopupController
    {
        [SerializeField]
        private List<EndlessMapButtonController> endlessMapButtonControllers;

        public void InitAllEndlessButtons()
        {
            foreach(EndlessMapButtonController endlessButton in endlessMapButtonControllers)
            {
                endlessButton.Init();
            }
        }

        public void BackToMainMenu()
        {
            SingletonMonoBehaviour<UIRootController>.Instance.mainMenu_TurnOn();
            SingletonMonoBehaviour<UIRootController>.Instance.endlessMenu_TurnOff();
        }

        public void OpenLeaderboardSelect()
        {
            SingletonMonoBehaviour<UIRootController>.Instance.leaderboardSelect_TurnOn();
            SingletonMonoBehaviour<UIRootController>.Instance.endlessMenu_TurnOff();
        }

        /// <summary>
        /// Calls the base close, then hides the popup's object.
        /// </summary>
        public override void Close()
        {
            base.Close();
            gameObject.SetActive(false);
        }

        public override void Open()
        {
            base.Open();
            gameObject.SetActive(true);
            // Runs after the popup is active, so each button's state is set on opening rather than
            // kept from earlier.
            InitAllEndlessButtons();
        }

        /// <summary>
        /// Reports activeSelf, meaning this object's own flag, regardless of its parents.
        /// </summary>
        public bool IsOn()
        {
            return gameObject.activeSelf;
        }
    }
}
