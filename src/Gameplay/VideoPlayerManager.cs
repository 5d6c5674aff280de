/*
 * Plays the rewarded videos: the one that revives the player at the end of a battle, if a video
 * is available. The revive popup closes when the video ends; a video watched to the end revives
 * the player (from no lives, as PlayerDead counts a death) with the revive reward, one left early
 * leaves the player dead.
 */
using GALDETRO.Core.PlatformSpecific;
using Middle;

namespace Gameplay
{
    public class VideoPlayerManager : SingletonMonoBehaviour<VideoPlayerManager>
    {
        public bool CheckIfVideoExits()
        {
            return PlatformSpecificServicesProvider.Services.Ad.IsOfferVideoAvailable;
        }

        public void playVideoEndGame()
        {
            UserData.Instance.isPlayingVideoAds = true;
            PlatformSpecificServicesProvider.Services.Ad.ShowOfferVideo(OnEndGameVideoFinished);
        }

        private void OnEndGameVideoFinished(bool completed)
        {
            UserData.Instance.isPlayingVideoAds = false;
            UserData.Instance.playedEndgameVideo = true;
            SingletonMonoBehaviour<CanvasController>.Instance.endGameVideoController.Close();
            if (completed)
            {
                GameData.Instance.CurrentHealth = 0;
                SingletonMonoBehaviour<GameplayManager>.Instance.GetEndingVideoReward();
            }
            else
            {
                SingletonMonoBehaviour<GameplayManager>.Instance.PlayerDead();
            }
        }
    }
}
