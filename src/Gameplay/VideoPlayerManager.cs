/*
 * Plays the rewarded videos: the one that revives the player at the end of a battle, if a video
 * is available.
 */
namespace Gameplay
{
    public class VideoPlayerManager : SingletonMonoBehaviour<VideoPlayerManager>
    {
        public bool CheckIfVideoExits()
        {
            return false;
        }

        public void playVideoEndGame()
        {
        }
    }
}
