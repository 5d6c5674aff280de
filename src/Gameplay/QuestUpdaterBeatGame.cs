/*
 * On the end-game event, records a win for quests and ignores any other battle status. A win
 * always adds 1 to BeatGame for the current map. It also adds 1 to the criterion for the current
 * difficulty.
 */
using GALDETRO.Core;
using GALDETRO.Core.Architecture;
using UnityEngine;

namespace Gameplay
{
    public class QuestUpdaterBeatGame : MonoBehaviour
    {
        public void Awake()
        {
            SingletonMonoBehaviour<GameplayManager>.Instance.OnEndGameEvent += Instance_OnEndGameEvent;
        }

        private void Instance_OnEndGameEvent()
        {
            // BattleStatus is read from the end-game popup. Any value other than Victory sends
            // nothing.
            if (SingletonMonoBehaviour<CanvasController>.Instance.endGamePupupController.BattleStatus != BattleStatus.Victory)
            {
                return;
            }

            IQuestUpdater questUpdater = ApplicationEntry.Instance.Service.QuestUpdater;
            int mapId = GameData.Instance.MapID;
            questUpdater.UpdateCriterionValue(QuestCriterion.BeatGame_MapId, mapId, 1);
            // A BattleLevel other than Normal, Hard or Nightmare gets only the general BeatGame
            // count.
            switch (GameData.Instance.BattleLevel)
            {
                case BattleLevel.Normal:
                    questUpdater.UpdateCriterionValue(QuestCriterion.BeatGameInNormalMode_MapId, mapId, 1);
                    break;

                case BattleLevel.Hard:
                    questUpdater.UpdateCriterionValue(QuestCriterion.BeatGameInHardMode_MapId, mapId, 1);
                    break;

                case BattleLevel.Nightmare:
                    questUpdater.UpdateCriterionValue(QuestCriterion.BeatGameInNightmareMode_MapId, mapId, 1);
                    break;
            }
        }

        public void OnDestroy()
        {
            SingletonMonoBehaviour<GameplayManager>.Instance.OnEndGameEvent -= Instance_OnEndGameEvent;
        }
    }
}
