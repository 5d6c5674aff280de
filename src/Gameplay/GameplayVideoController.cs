/*
 * Popup that offers a rewarded video during a battle, for extra money or extra lives.
 */
namespace Gameplay
{
    public class GameplayVideoController : GameplayPopupController
    {
        /// <summary>Opens the popup with the rewards still available.</summary>
        public void Init()
        {
            Open();
        }

        public override void Open()
        {
            base.Open();
            gameObject.SetActive(true);
        }

        public override void Close()
        {
            base.Close();
            gameObject.SetActive(false);
        }
    }
}
