/*
 * A tower action button that needs two clicks: the first (Available) asks for confirmation and
 * clears the other buttons' confirmation, the second (Confirm) does the action.
 */
namespace Gameplay
{
    public class ControllTowerButtonController : GameplayButtonController
    {
        protected ButtonStatus buttonStatus;

        /// <summary>First click: waits for the confirming click.</summary>
        protected void OnClickAvailable()
        {
        }

        /// <summary>Second click: the button's action.</summary>
        protected virtual void OnConfirm()
        {
        }

        /// <summary>Drops a pending confirmation.</summary>
        public void DisableConfirm()
        {
        }
    }
}
