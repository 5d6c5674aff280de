/*
 * Spawns the enemies of a wave from GameData's wave table at their times and gates, spawns the
 * minions that bosses and skills call, and takes dead or arrived enemies back into its pool.
 * Current is the spawner of the running battle.
 */
namespace Gameplay
{
    public class SpawnEnemy : SingletonMonoBehaviour<SpawnEnemy>
    {
        public static SpawnEnemy Current { get; set; }

        /// <summary>Gate of the boss 2 that spawns minions.</summary>
        public int currentGateBoss2;

        /// <summary>Gate of the enemy 13 that spawns minions.</summary>
        public int currentGateEnemy13;

        private void Awake()
        {
            Current = this;
        }

        public void StartWaveNormal(int waveIndex)
        {
        }

        /// <summary>
        /// Spawns enemy id on gate at the given path position (scaled from the parent's speed to
        /// its own), moved on by up to randomPosition.
        /// </summary>
        public void SpawnAdditionEnemy(int id, float fullPosition, float parentSpeed, int gate, float randomPosition)
        {
        }

        public void Push(EnemyModel enemy, int id)
        {
        }

        public void Reload()
        {
        }
    }
}
