/*
 * Sends one endless-mode analytics event when Init is called, using the battle level as the
 * difficulty and a label built from the map ID. Init fetches the analytics service itself, so it
 * must run before anything else here.
 */
using UnityEngine;

using Gameplay;
using Middle;

namespace Gameplay
{
    public class EndlessResultAnalytics : MonoBehaviour
    {
        private const string Category = "EndlessMode";
        private GALDETRO.Core.PlatformSpecific.IAnalytics analytics;

        private string difficultMode;

        public void Init()
        {
            analytics = GALDETRO.Core.PlatformSpecific.PlatformSpecificServicesProvider.Services.Analytics;
            GetValue();
            SendAnalytics();
        }
        

        private void GetValue()
        {
            difficultMode = GameData.Instance.BattleLevel.ToString();
        }

        private void SendAnalytics()
        {
            // Endless maps are numbered from their ID minus 19; for example, MapID 20 becomes
            // "Endless Map 1".
            string mapLabel = "Endless Map " + (GameData.Instance.MapID - 19).ToString();
            analytics.SendEvent(Category, mapLabel, difficultMode, 1);
            Debug.Log("analytics leaderboard: EndlessMode " + difficultMode + " " + mapLabel);
        }
    }
}
