/*
 * Holds the tower table keyed by tower id and level. Ids and levels are counted from the rows
 * stored, so GetNumberOfTower is the number of distinct ids and GetNumberOfLevel the number of
 * levels of a tower.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Parameter
{
    public class TowerParameter : Singleton<TowerParameter>
    {
        private readonly SortedDictionary<int, SortedDictionary<int, Tower>> towers = new SortedDictionary<int, SortedDictionary<int, Tower>>();

        public void SetTowerParameter(Tower tower)
        {
            SortedDictionary<int, Tower> levels;
            if (!towers.TryGetValue(tower.id, out levels))
            {
                levels = new SortedDictionary<int, Tower>();
                towers[tower.id] = levels;
            }
            levels[tower.level] = tower;
        }

        /// <summary>Called after the player changes the global upgrades. None of them changes a tower's values, so it does
        /// nothing: the upgrades are read where they act, and the kill-gold bonus when a scene reads the enemy table.</summary>
        public void RefreshParameter()
        {
        }

        public int GetNumberOfTower()
        {
            return towers.Count;
        }

        /// <summary>Levels of the first tower; every tower has the same levels.</summary>
        public int GetNumberOfLevel()
        {
            foreach (SortedDictionary<int, Tower> levels in towers.Values)
            {
                return levels.Count;
            }
            return 0;
        }

        /// <summary>Null, with an error, for an id and level that no row holds.</summary>
        public Tower GetTowerParameter(int id, int level)
        {
            SortedDictionary<int, Tower> levels;
            Tower tower;
            if (towers.TryGetValue(id, out levels) && levels.TryGetValue(level, out tower))
            {
                return tower;
            }
            Debug.LogError("Tower " + id + " level " + level + " out of range.");
            return null;
        }

        public int GetPrice(int id, int level)
        {
            Tower tower = GetTowerParameter(id, level);
            return tower != null ? tower.price : 0;
        }

        public bool GetIsAirAttack(int id)
        {
            Tower tower = GetTowerParameter(id, 0);
            return tower != null && tower.isAirAttack;
        }

        public string GetTowerName(int id)
        {
            Tower tower = GetTowerParameter(id, 0);
            return tower != null ? tower.name : "--";
        }

        public string GetTowerDescription(int id)
        {
            Tower tower = GetTowerParameter(id, 0);
            return tower != null ? tower.description : "--";
        }

        public int GetRangeMin(int id, int level)
        {
            Tower tower = GetTowerParameter(id, level);
            return tower != null ? tower.attackRangeMin : 0;
        }

        public int GetRangeMax(int id, int level)
        {
            Tower tower = GetTowerParameter(id, level);
            return tower != null ? tower.attackRangeMax : 0;
        }

        public int GetReload(int id, int level)
        {
            Tower tower = GetTowerParameter(id, level);
            return tower != null ? tower.reload : 0;
        }

        public int GetSize(int id, int level)
        {
            Tower tower = GetTowerParameter(id, level);
            return tower != null ? tower.size : 0;
        }

        public int GetDamagePecent(int id)
        {
            Tower tower = GetTowerParameter(id, 0);
            return tower != null ? tower.damagePercent : 0;
        }

        public int GetRangePecent(int id)
        {
            Tower tower = GetTowerParameter(id, 0);
            return tower != null ? tower.rangePercent : 0;
        }
    }
}
