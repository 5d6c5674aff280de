/*
 * Posts an int score to a leaderboard id, or shows the UI for that board.
 */
namespace GALDETRO.Core.PlatformSpecific
{
    public interface ILeaderboard
    {
        void UpdateScore(string leaderBoardID, int value);
        void ShowUI(string leaderBoardID);
    }
}
