/*
 * Popup telling the player that a tower's second ultimate branch is still locked.
 */
namespace Gameplay
{
    public class WarningUlti2LockPopupController : GameplayPopupController
    {
        public override void Open()
        {
            base.Open();
            gameObject.SetActive(true);
        }

        public override void Close()
        {
            base.Close();
            gameObject.SetActive(false);
            SingletonMonoBehaviour<UISoundManager>.Instance.PlayClose();
        }
    }
}
