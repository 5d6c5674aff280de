/*
 * Upgrades the tapped tower to one level in two clicks: the first shows that level's information,
 * the second upgrades. The second ultimate branch (level 4) opens the warning popup while it is
 * locked.
 */
using UnityEngine;

namespace Gameplay
{
    public class UpgradeTowerButtonController : ControllTowerButtonController
    {
        [SerializeField]
        private int level;

        public int Level { get { return level; } set { level = value; } }

        public override void OnClick()
        {
            base.OnClick();
            if (level == 4 && !UpgradeTowerPopupController.Current.Tower.UnlockUlti2)
            {
                UpgradeTowerPopupController.Current.ShowUlti2Lock();
            }
            else if (buttonStatus == ButtonStatus.Available)
            {
                OnClickAvailable();
                UpgradeTowerPopupController.Current.ShowNextLevelInfo(level);
            }
            else
            {
                OnConfirm();
            }
        }

        protected override void OnConfirm()
        {
            base.OnConfirm();
            UpgradeTowerPopupController.Current.OnUpgrade(level);
        }
    }
}
