/*
 * Sells a tower in two clicks. The first click, in Available status, goes through
 * OnClickAvailable, and a click in Confirm status sells the tower and plays the sell sound.
 */
namespace Gameplay
{
    /// <summary>
    /// Class of Sell button was responsive for selling a tower.
    /// </summary>
    public class SellButtonController : ControllTowerButtonController
    {
        public override void OnClick()
        {
            base.OnClick();
            // Next-level info is hidden on every click, whatever the button status.
            UpgradeTowerPopupController.Current.HideNextLevelInfo();

            // Any status other than Available or Confirm does nothing more here.
            if (buttonStatus == ButtonStatus.Available)
            {
                OnClickAvailable();
            }
            else if (buttonStatus == ButtonStatus.Confirm)
            {
                OnConfirm();
            }
        }

        protected override void OnConfirm()
        {
            base.OnConfirm();
            UpgradeTowerPopupController.Current.OnSell();
            UISoundManager.Instance.PlaySell();
        }
    }
}
