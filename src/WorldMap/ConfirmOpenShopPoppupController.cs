/*
 * A confirmation popup whose isOpen flag tracks its active state and is read by the world map's
 * back-key handling. Both answer buttons simply close it.
 */
using UnityEngine;

namespace WorldMap
{
    public class ConfirmOpenShopPoppupController : MonoBehaviour, IPopup
    {
        public bool isOpen;

        /// <summary>
        /// Flips between open and closed based on isOpen rather than on the GameObject's active
        /// state.
        /// </summary>
        public void Toggle()
        {
            if (isOpen)
            {
                Close();
            }
            else
            {
                Open();
            }
        }

        public void Close()
        {
            isOpen = false;
            this.gameObject.SetActive(false);
        }

		public void Open()
        {
            this.gameObject.SetActive(true);
            isOpen = true;
        }

        public void OnClickYesButton()
        {
            this.Close();
        }

        public void OnClickNoButton()
        {
            this.Close();
        }
    }
}
