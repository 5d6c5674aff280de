/*
 * Keeps the confirm state of the tower control buttons under control, so that at most the one
 * button passed in stays in confirm. A click outside the group cancels every pending confirm. It
 * can also close the current upgrade popup.
 */
using System.Collections.Generic;
using UnityEngine;
using Gameplay;

namespace Gameplay
{
    public class GroupControllTowerButtons : PopupSingleton
    {
        [SerializeField]
        private List<ControllTowerButtonController> listControllButton = new List<ControllTowerButtonController>();

        public void DisableConfirmOtherButtons(ControllTowerButtonController NoDisableButton)
        {
            foreach (ControllTowerButtonController button in listControllButton)
            {
                // Every listed button except the one passed in is reset. A null argument resets
                // them all.
                if (!button.Equals(NoDisableButton))
                {
                    button.DisableConfirm();
                }
            }
        }

        private void DisableConfirmAllButton()
        {
            foreach (ControllTowerButtonController button in listControllButton)
            {
                button.DisableConfirm();
            }
        }

        /// <summary>
        /// The base handling runs first. After that, every pending confirm is cleared, and the
        /// popup closes only if it allows closing and is not locked against closing on an outside
        /// click.
        /// </summary>
        protected override void OnClickOutsideUp()
        {
            base.OnClickOutsideUp();
            DisableConfirmAllButton();
            if (UpgradeTowerPopupController.Current)
            {
                if (UpgradeTowerPopupController.Current.isAvailableToClose && !UpgradeTowerPopupController.Current.LockCloseOnClickOutside)
                {
                    UpgradeTowerPopupController.Current.ClosePopup();
                }
                // Next-level info is hidden even when the popup stays open.
                UpgradeTowerPopupController.Current.HideNextLevelInfo();
            }
        }
    }
}
