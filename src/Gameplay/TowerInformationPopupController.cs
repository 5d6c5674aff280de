/*
 * Opens and closes the tower information popup, activating its GameObject after the base Open and
 * deactivating it after the base Close.
 */
using UnityEngine;

namespace Gameplay
{
    public class TowerInformationPopupController : PopupController
    {
        public override void Open()
        {
            base.Open();
            this.gameObject.SetActive(true);
        }

        public override void Close()
        {
            base.Close();
            this.gameObject.SetActive(false);
        }
    }
}
