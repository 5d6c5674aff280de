/*
 * The enemies the player has met. EnemyAppeared tells whether an enemy has been met (the wiki
 * lists only those); IsEnemyFirstTime tells, when an enemy appears in battle, whether this is its
 * first appearance, and from then on counts it as met.
 */
namespace Middle
{
    public static class UnlockedEnemies
    {
        public static bool EnemyAppeared(int enemyId)
        {
            return false;
        }

        public static bool IsEnemyFirstTime(int enemyId)
        {
            return false;
        }
    }
}
