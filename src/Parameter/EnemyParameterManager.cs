/*
 * Holds the enemy table keyed by enemy id and level.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Parameter
{
    /// <summary>
    /// Holds the enemy rows grouped first by enemy id, then by level.
    /// </summary>
    public class EnemyParameterManager : Singleton<EnemyParameterManager>
    {
        /// <summary>
        /// The outer key is the enemy id and the inner key is the level; both maps are sorted, so
        /// their keys come back in ascending order.
        /// </summary>
        private readonly SortedDictionary<int, SortedDictionary<int, Enemy>> enemies = new SortedDictionary<int, SortedDictionary<int, Enemy>>();

        public void SetEnemyParameter(Enemy enemy)
        {
            SortedDictionary<int, Enemy> levels;
            // The first row seen for an id creates that id's level map; a later row with the same
            // id and level replaces the earlier one.
            if (!enemies.TryGetValue(enemy.id, out levels))
            {
                levels = new SortedDictionary<int, Enemy>();
                enemies[enemy.id] = levels;
            }
            levels[enemy.level] = enemy;
        }

        /// <summary>Null, with an error, for an id and level that no row holds.</summary>
        public Enemy GetEnemyParameter(int id, int level)
        {
            SortedDictionary<int, Enemy> levels;
            Enemy enemy;
            // Both lookups must succeed; a known id with an unknown level also falls through to
            // the error.
            if (enemies.TryGetValue(id, out levels) && levels.TryGetValue(level, out enemy))
            {
                return enemy;
            }
            Debug.LogError("Enemy " + id + " level " + level + " out of range.");
            return null;
        }

        /// <summary>Health an endless-mode enemy gains per loop, in percent of its base health.</summary>
        public const int EndlessHealthPercentPerLoop = 50;

        /// <summary>The enemy's parameters for an endless-mode loop: the deeper the loop, the stronger.</summary>
        public Enemy GetEnemyParameterForEndlessMode(int id, int level, int loop)
        {
            // A missing row has already logged its error, and the null is passed on.
            Enemy enemy = GetEnemyParameter(id, level);
            if (enemy == null)
            {
                return null;
            }
            // A new object is returned so the stored row keeps its base health. Integer math
            // truncates: health 200 at loop 2 gives 200 * (100 + 100) / 100 = 400, and at loop 0
            // the health is unchanged.
            return new Enemy
            {
                id = enemy.id, name = enemy.name, level = enemy.level, health = enemy.health * (100 + loop * EndlessHealthPercentPerLoop) / 100,
                speed = enemy.speed, value = enemy.value, isBoss = enemy.isBoss, isAir = enemy.isAir, decription = enemy.decription,
                skillDescription = enemy.skillDescription, sizePercent = enemy.sizePercent, healthPercent = enemy.healthPercent, speedPercent = enemy.speedPercent,
                dropDiamondPercent = enemy.dropDiamondPercent, dropDiamondAmountMin = enemy.dropDiamondAmountMin, dropDiamondAmountMax = enemy.dropDiamondAmountMax
            };
        }

        public List<int> GetAllEnemyIds()
        {
            // The ids come out in ascending order, taken from the sorted keys.
            return new List<int>(enemies.Keys);
        }

        public string GetEnemyName(int id)
        {
            // Name, description and the percent getters read the level 0 row. An id without that
            // row gives "--" here, or 0 in the percent getters, after the logged error.
            Enemy enemy = GetEnemyParameter(id, 0);
            return enemy != null ? enemy.name : "--";
        }

        public string GetEnemyDescription(int id)
        {
            Enemy enemy = GetEnemyParameter(id, 0);
            return enemy != null ? enemy.decription : "--";
        }

        public int GetSizePercent(int id)
        {
            Enemy enemy = GetEnemyParameter(id, 0);
            return enemy != null ? enemy.sizePercent : 0;
        }

        public int GetHealthPercent(int id)
        {
            Enemy enemy = GetEnemyParameter(id, 0);
            return enemy != null ? enemy.healthPercent : 0;
        }

        public int GetSpeedPercent(int id)
        {
            Enemy enemy = GetEnemyParameter(id, 0);
            return enemy != null ? enemy.speedPercent : 0;
        }
    }
}
