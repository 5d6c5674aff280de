/*
 * Tallies tower actions per tower Id during a match. A tower is counted as built, upgraded to
 * Ultimate1, upgraded to Ultimate2, or sold. Additions come from GameData.OnTowerAdded and are
 * sorted by the model's Level. Removals are counted only when sold. On the end-game event all four
 * tables are sent to the quest updater under their criteria and then cleared.
 */
using GALDETRO.Core;
using GALDETRO.Core.Architecture;
using System.Collections.Generic;
using UnityEngine;

namespace Gameplay
{
    public class QuestUpdaterTowers : MonoBehaviour
    {
        private IQuestUpdater questUpdater;
        /// <summary>
        /// Each table maps a tower Id to the number of events since the last flush.
        /// </summary>
        private Dictionary<int, int> towersBuilt = new Dictionary<int, int>();
        private Dictionary<int, int> towersUpgradedToUltimate1 = new Dictionary<int, int>();
        private Dictionary<int, int> towersUpgradedToUltimate2 = new Dictionary<int, int>();
        private Dictionary<int, int> towersSold = new Dictionary<int, int>();

        public void Awake()
        {
            // The quest updater is cached once here, so the service must exist when Awake runs.
            questUpdater = ApplicationEntry.Instance.Service.QuestUpdater;
            GameData.Instance.OnTowerAdded += Instance_OnTowerAdded;
            GameData.Instance.OnTowerRemoved += Instance_OnTowerRemoved;
            SingletonMonoBehaviour<GameplayManager>.Instance.OnEndGameEvent += Instance_OnEndGameEvent;
        }

        public void OnDestroy()
        {
            GameData.Instance.OnTowerAdded -= Instance_OnTowerAdded;
            GameData.Instance.OnTowerRemoved -= Instance_OnTowerRemoved;
            SingletonMonoBehaviour<GameplayManager>.Instance.OnEndGameEvent -= Instance_OnEndGameEvent;
        }

        private void Instance_OnEndGameEvent()
        {
            UpdateQuests();
        }

        /// <summary>
        /// Removals that are not sales are ignored.
        /// </summary>
        private void Instance_OnTowerRemoved(TowerModel towerModel, bool isSold)
        {
            if (isSold)
            {
                IncreaseValueByOne(towersSold, towerModel.Id);
            }
        }

        private void Instance_OnTowerAdded(TowerModel towerModel)
        {
            // Level 0 counts as a build, 3 as an Ultimate1 upgrade and 4 as an Ultimate2 upgrade;
            // levels 1, 2 and any others count nowhere.
            switch (towerModel.Level)
            {
                case 0:
                    IncreaseValueByOne(towersBuilt, towerModel.Id);
                    break;

                case 3:
                    IncreaseValueByOne(towersUpgradedToUltimate1, towerModel.Id);
                    break;

                case 4:
                    IncreaseValueByOne(towersUpgradedToUltimate2, towerModel.Id);
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Each pair is sent as (criterion, tower Id, count). For example, two builds of tower 5
        /// send Build_TowerId with 5 and 2.
        /// </summary>
        private void UpdateQuests()
        {
            foreach (KeyValuePair<int, int> pair in towersBuilt)
            {
                questUpdater.UpdateCriterionValue(QuestCriterion.Build_TowerId, pair.Key, pair.Value);
            }

            foreach (KeyValuePair<int, int> pair in towersUpgradedToUltimate1)
            {
                questUpdater.UpdateCriterionValue(QuestCriterion.UpgradeTowerToUltimate1_TowerId, pair.Key, pair.Value);
            }

            foreach (KeyValuePair<int, int> pair in towersUpgradedToUltimate2)
            {
                questUpdater.UpdateCriterionValue(QuestCriterion.UpgradeTowerToUltimate2_TowerId, pair.Key, pair.Value);
            }

            foreach (KeyValuePair<int, int> pair in towersSold)
            {
                questUpdater.UpdateCriterionValue(QuestCriterion.SellTower_TowerId, pair.Key, pair.Value);
            }

            // Clearing after sending stops a repeated end-game event from counting twice.
            towersBuilt.Clear();
            towersUpgradedToUltimate1.Clear();
            towersUpgradedToUltimate2.Clear();
            towersSold.Clear();
        }

        /// <summary>
        /// Starts a missing key at 1 and otherwise adds 1, so two calls for key 5 leave 2.
        /// </summary>
        private void IncreaseValueByOne(Dictionary<int, int> dictionary, int key)
        {
            if (dictionary.ContainsKey(key))
            {
                dictionary[key]++;
            }
            else
            {
                dictionary[key] = 1;
            }
        }
    }
}
