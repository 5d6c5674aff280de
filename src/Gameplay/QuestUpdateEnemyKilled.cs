/*
 * Counts enemy kills per enemy Id during a match. When the game ends, it sends each count to the
 * quest updater under KillEnemy_EnemyId and empties the table. For example, three deaths of enemy
 * 7 send (7, 3).
 */
using GALDETRO.Core;
using GALDETRO.Core.Architecture;
using System.Collections.Generic;
using UnityEngine;

namespace Gameplay
{
    public class QuestUpdateEnemyKilled : MonoBehaviour
    {
        private Dictionary<int, int> enemiesKilled = new Dictionary<int, int>();

        public void Awake()
        {
            EnemyModel.OnEnemyDied += EnemyModel_OnEnemyDied;
            SingletonMonoBehaviour<GameplayManager>.Instance.OnEndGameEvent += Instance_OnEndGameEvent;
        }

        public void OnDestroy()
        {
            EnemyModel.OnEnemyDied -= EnemyModel_OnEnemyDied;
        }

        private void Instance_OnEndGameEvent()
        {
            UpdateQuests();
        }

        private void EnemyModel_OnEnemyDied(EnemyModel enemyModel)
        {
            if (enemiesKilled.ContainsKey(enemyModel.Id))
            {
                enemiesKilled[enemyModel.Id]++;
            }
            else
            {
                // This is the first kill recorded for this Id.
                enemiesKilled[enemyModel.Id] = 1;
            }
        }

        private void UpdateQuests()
        {
            IQuestUpdater questUpdater = ApplicationEntry.Instance.Service.QuestUpdater;
            foreach (KeyValuePair<int, int> pair in enemiesKilled)
            {
                questUpdater.UpdateCriterionValue(QuestCriterion.KillEnemy_EnemyId, pair.Key, pair.Value);
            }
            // The table is cleared after sending, so a second end-game event does not report the
            // same kills again.
            enemiesKilled.Clear();
        }
    }
}
