/*
 * Reports map analytics: a Start event in Awake, a Replay event on each reload, and results at
 * game end. Awake needs the GameplayManager instance to exist so it can subscribe to its end and
 * reload events.
 */
using UnityEngine;

namespace Gameplay
{
    public class MapAnalytics : MonoBehaviour
    {
        private const string Category = "Map";
        private GALDETRO.Core.PlatformSpecific.IAnalytics analytics;

        private string mapLabel;

        public void Awake()
        {
            analytics = GALDETRO.Core.PlatformSpecific.PlatformSpecificServicesProvider.Services.Analytics;
            // The label pads the map ID to two digits; for example, MapID 5 gives "Map_05_"
            // followed by the battle level.
            mapLabel = string.Format("Map_{0:00}_{1}", GameData.Instance.MapID, GameData.Instance.BattleLevel);
            SingletonMonoBehaviour<GameplayManager>.Instance.OnEndGameEvent += Instance_OnEndGameEvent;
            SingletonMonoBehaviour<GameplayManager>.Instance.OnReloadEvent += Instance_OnReloadEvent;
            analytics.SendEvent(Category, "Start", mapLabel, 1);
        }
        private void Instance_OnReloadEvent()
        {
            analytics.SendEvent(Category, "Replay", mapLabel, 1);
        }

        /// <summary>
        /// Win, lose or end is sent only in Adventure mode, while the collected gem count is sent
        /// in every mode as the event value.
        /// </summary>
        private void Instance_OnEndGameEvent()
        {  
            if(Middle.ModeManager.Instance.gameMode == GameMode.CampaignMode)
            {
                SendBattleResult();
            }           
            analytics.SendEvent(Category, "CollectedGems", mapLabel, GameData.Instance.ColectedDiamonds);
        }

        private void SendBattleResult()
        {
            switch (SingletonMonoBehaviour<CanvasController>.Instance.endGamePupupController.BattleStatus)
            {
                case BattleStatus.Victory:
                    analytics.SendEvent(Category, "victory", mapLabel, 1);
                    break;
                case BattleStatus.Defeat:
                    analytics.SendEvent(Category, "defeat", mapLabel, 1);
                    break;
                default:
                    analytics.SendEvent(Category, "end", mapLabel, 1);
                    break;
            }
        }
    }

}
