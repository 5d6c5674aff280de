/*
 * The popup of the tower the player tapped: it shows the tower's level and the next level, and
 * offers upgrade, sell and hellfire. Current is the popup of the running battle.
 */
using UnityEngine;

namespace Gameplay
{
    public class UpgradeTowerPopupController : MonoBehaviour
    {
        public static UpgradeTowerPopupController Current { get; set; }

        public bool isOpen;

        /// <summary>Whether a tap outside the popup may close it now.</summary>
        public bool isAvailableToClose;

        /// <summary>Keeps the popup open on a tap outside it, even when it may close.</summary>
        public bool LockCloseOnClickOutside { get; set; }

        private void Awake()
        {
            Current = this;
        }

        public void ClosePopup()
        {
        }

        public void HideNextLevelInfo()
        {
        }

        public void OnSell()
        {
        }

        public void OnHellfire()
        {
        }
    }
}
