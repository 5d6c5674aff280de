namespace Gameplay
{
    using UnityEngine;

    /// <summary>
    /// Standard enemy structure wave for all levels.
    /// </summary>
    public struct EnemyData
    {
        /// <summary>
        /// Time apperance of this enemy.
        /// </summary>
        public int time;

        /// <summary>
        /// Identifier of enemy in manager.
        /// </summary>
        public int id;

        /// <summary>
        /// Gate route key.
        /// </summary>
        public int gate;

        public EnemyData(int time, int id, int gate)
        {
            this.time = time;
            this.id = id;
            this.gate = gate;
        }
    }
}
