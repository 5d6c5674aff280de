/*
 * Playing the end-of-game video from this button first stops the end-game countdown so it cannot
 * run out while the video plays, then asks the video player manager to play.
 */
namespace Gameplay
{
    public class WatchVideoButtonController : ButtonController
    {
        [UnityEngine.SerializeField]
        private EndGameVideoController endGameVideoController;

        public override void OnClick()
        {
            base.OnClick();
            endGameVideoController.StopCountDown();
            VideoPlayerManager.Instance.playVideoEndGame();
        }
    }

}
