/*
 * Supplies endless-mode result figures read from GameData and keeps the battle's kill count up to
 * date by listening for every enemy death.
 */
namespace Gameplay
{
    public class EndlessResultCalculator : UnityEngine.MonoBehaviour
    {
        public int GetSurvivedWave()
        {
            return GameData.Instance.TotalWavesPassed;
        }

        public int GetEnemiesKilledCount()
        {
            return GameData.Instance.TotalEnemyKilledInBattle;
        }

        /// <summary>
        /// Maps progress to 1–5 stars with integer division and then clamps. For example, 7 of 10
        /// waves gives 35 / 10 = 3 stars, and 1 of 10 gives 5 / 10 = 0, which is raised to 1.
        /// </summary>
        public int GetStarCount(int currentWave, int totalWave)
        {
            var result = currentWave * 5 / totalWave;
            return UnityEngine.Mathf.Clamp(result, 1, 5);
        }
        /// <summary>
        /// The death event is static, so it is subscribed here and must be unsubscribed in
        /// OnDestroy. Otherwise the event would keep calling a destroyed component.
        /// </summary>
        public void Awake()
        {
            EnemyModel.OnEnemyDied += EnemyModel_OnEnemyDied;
        }

        public void OnDestroy()
        {
            EnemyModel.OnEnemyDied -= EnemyModel_OnEnemyDied;
        }

        /// <summary>
        /// Each death raised by any EnemyModel adds one to the battle's kill total.
        /// </summary>
        private void EnemyModel_OnEnemyDied(EnemyModel enemyModel)
        {
            GameData.Instance.TotalEnemyKilledInBattle++;
        }
    }
}
