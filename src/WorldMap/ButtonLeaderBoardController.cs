/*
 * After the base click handling, opens the platform leaderboard UI for the leaderboardID set in
 * the inspector and logs that ID.
 */
using Data;
using MyCustom;
using GALDETRO.Core;

using UnityEngine;

namespace WorldMap
{
    using GALDETRO.Core.PlatformSpecific;
    using UnityEngine;


    public class ButtonLeaderBoardController : ButtonController
    {
        [SerializeField]
        private string leaderboardID;

        public override void OnClick()
        {
            base.OnClick();

            ShowLeaderboard();
        }

        private void ShowLeaderboard()
        {
            // Uses whatever leaderboard service PlatformSpecificServicesProvider exposes for the
            // current platform.
            PlatformSpecificServicesProvider.Services.LeaderBoard.ShowUI(leaderboardID);
            Debug.Log("Show leaderboard ! " + leaderboardID);
        }
    }
}
