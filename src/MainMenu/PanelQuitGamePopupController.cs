/*
 * Quit confirmation popup. "No" and a general click close it, and "Yes" quits the application.
 * Open and Close also switch its GameObject on and off after the base popup logic.
 */
using UnityEngine;

namespace MainMenu
{
    public class PanelQuitGamePopupController : NGUIPopupController
    {
        #region constructor
        public PanelQuitGamePopupController() : base()
        {

        }
        #endregion

        #region methods
        public override void Close()
        {
            base.Close();
            this.gameObject.SetActive(false);
        }

        public override void Open()
        {
            base.Open();
            this.gameObject.SetActive(true);
        }
        #endregion

        #region event handlers methods
        public void OnClickNoButton()
        {
            Debug.Log("Close Quit");
            this.Close();
        }

        /// <summary>
        /// Any click handled by the base popup also closes this popup afterwards.
        /// </summary>
        public override void OnClick()
        {
            base.OnClick();
            this.Close();
        }

        /// <summary>
        /// Application.Quit has no effect when running inside the Unity editor.
        /// </summary>
        public void OnClickYesButton()
        {
            Debug.Log("Quit");
            Application.Quit();
        }
        #endregion
    }
}
