// Stand-in for the leaderboard service: keeps the submitted scores of each board in memory and prints them, best first, when a board is shown.
using System.Collections.Generic;
using System.Linq;
using GALDETRO.Core.PlatformSpecific;
using UnityEngine;

namespace Platform
{
    public class LeaderboardService : ILeaderboard
    {
        private readonly Dictionary<string, List<int>> scores = new Dictionary<string, List<int>>();

        public void UpdateScore(string leaderBoardID, int value)
        {
            if (!scores.ContainsKey(leaderBoardID))
            {
                scores[leaderBoardID] = new List<int>();
            }
            scores[leaderBoardID].Add(value);
            Debug.Log("[Leaderboard] " + leaderBoardID + " score: " + value);
        }

        public void ShowUI(string leaderBoardID)
        {
            List<int> boardScores;
            scores.TryGetValue(leaderBoardID, out boardScores);
            Debug.Log("[Leaderboard] " + leaderBoardID + ": " + string.Join(", ", (boardScores ?? new List<int>()).OrderByDescending(s => s)));
        }
    }
}
