/*
 * The enemies the player has met. EnemyAppeared tells whether an enemy has been met (the wiki
 * lists only those); IsEnemyFirstTime tells, when an enemy appears in battle, whether this is its
 * first appearance, and from then on counts it as met. Each met enemy is kept under its own
 * PlayerPrefs key, shared by every slot.
 */
using UnityEngine;

namespace Middle
{
    public static class UnlockedEnemies
    {
        private const string KEY_ENEMY_APPEARED = "enemy_appeared_";

        public static bool EnemyAppeared(int enemyId)
        {
            return PlayerPrefs.GetInt(KEY_ENEMY_APPEARED + enemyId, 0) == 1;
        }

        public static bool IsEnemyFirstTime(int enemyId)
        {
            if (EnemyAppeared(enemyId))
            {
                return false;
            }
            PlayerPrefs.SetInt(KEY_ENEMY_APPEARED + enemyId, 1);
            return true;
        }
    }
}
