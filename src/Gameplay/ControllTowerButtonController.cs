/*
 * A tower action button that needs two clicks: the first (Available) asks for confirmation and
 * clears the other buttons' confirmation, the second (Confirm) does the action.
 */
using UnityEngine;

namespace Gameplay
{
    public class ControllTowerButtonController : GameplayButtonController
    {
        protected ButtonStatus buttonStatus;

        [SerializeField]
        private GroupControllTowerButtons group;

        /// <summary>Shown while the button waits for the confirming click.</summary>
        [SerializeField]
        private GameObject confirmObject;

        /// <summary>First click: waits for the confirming click.</summary>
        protected void OnClickAvailable()
        {
            buttonStatus = ButtonStatus.Confirm;
            confirmObject.SetActive(true);
            group.DisableConfirmOtherButtons(this);
            UISoundManager.Instance.PlayClick();
        }

        /// <summary>Second click: the button's action.</summary>
        protected virtual void OnConfirm()
        {
            DisableConfirm();
        }

        /// <summary>Drops a pending confirmation.</summary>
        public void DisableConfirm()
        {
            buttonStatus = ButtonStatus.Available;
            confirmObject.SetActive(false);
        }
    }
}
