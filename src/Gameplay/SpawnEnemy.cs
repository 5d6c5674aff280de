/*
 * Spawns the enemies of a wave from GameData's wave table at their times and gates, spawns the
 * minions that bosses and skills call, and takes dead or arrived enemies back into its pool.
 * Current is the spawner of the running battle. Enemies run at the battle level's strength. When a
 * wave's last enemy is out, the start-wave buttons show for the next wave, or after the last wave
 * the battle is marked as having spawned its last enemy; in endless mode the buttons show for the next
 * normal or loop wave.
 */
using System.Collections;
using System.Collections.Generic;
using Parameter;
using UnityEngine;

namespace Gameplay
{
    public class SpawnEnemy : SingletonMonoBehaviour<SpawnEnemy>
    {
        public static SpawnEnemy Current { get; set; }

        /// <summary>Gate of the boss 2 that spawns minions.</summary>
        public int currentGateBoss2;

        /// <summary>Gate of the enemy 13 that spawns minions.</summary>
        public int currentGateEnemy13;

        /// <summary>Resources path of the enemy prefabs, followed by the enemy id.</summary>
        [SerializeField]
        private string prefabPath = "Prefabs/Enemies/Enemy_";

        private readonly Dictionary<int, List<EnemyModel>> pool = new Dictionary<int, List<EnemyModel>>();
        private readonly List<EnemyModel> spawned = new List<EnemyModel>();

        private void Awake()
        {
            Current = this;
        }

        public void StartWaveNormal(int waveIndex)
        {
            StartCoroutine(SpawnWave(waveIndex));
        }

        private IEnumerator SpawnWave(int waveIndex)
        {
            float startTime = Time.time;
            foreach (EnemyData enemyData in GameData.Instance.GetListEnemyWithWave(waveIndex))
            {
                float wait = startTime + enemyData.time / 1000f - Time.time;
                if (wait > 0)
                {
                    yield return new WaitForSeconds(wait);
                }
                Spawn(enemyData.id, enemyData.gate);
            }
            GameData data = GameData.Instance;
            if (Middle.ModeManager.Instance.gameMode == GameMode.EndlessMode)
            {
                // Once every normal wave has started, the loop waves follow from CurrentWaveEndless.
                if (data.CurrentWave >= data.TotalWave)
                {
                    EndlessModeManager.Instance.IsLastEnemyInNormalWave = true;
                }
                SingletonMonoBehaviour<GameplayManager>.Instance.ShowStartWaveButton(HaveFlyEnemy(data.CurrentWave < data.TotalWave ? data.CurrentWave : data.CurrentWaveEndless));
            }
            else if (waveIndex + 1 < GameData.Instance.TotalWave)
            {
                SingletonMonoBehaviour<GameplayManager>.Instance.ShowStartWaveButton(HaveFlyEnemy(waveIndex + 1));
            }
            else
            {
                GameData.Instance.IsLastEnemyInBattle = true;
            }
        }

        private bool HaveFlyEnemy(int waveIndex)
        {
            foreach (EnemyData enemyData in GameData.Instance.GetListEnemyWithWave(waveIndex))
            {
                if (EnemyParameterManager.Instance.GetEnemyParameter(enemyData.id, (int)GameData.Instance.BattleLevel).isAir)
                {
                    return true;
                }
            }
            return false;
        }

        private EnemyModel Spawn(int id, int gate)
        {
            EnemyModel enemy;
            List<EnemyModel> free;
            if (pool.TryGetValue(id, out free) && free.Count > 0)
            {
                enemy = free[free.Count - 1];
                free.RemoveAt(free.Count - 1);
                enemy.gameObject.SetActive(true);
            }
            else
            {
                enemy = Instantiate(Resources.Load<EnemyModel>(prefabPath + id), transform);
                spawned.Add(enemy);
            }
            if (id == 13) currentGateEnemy13 = gate;
            if (id == 16) currentGateBoss2 = gate;
            enemy.StartRun(id, (int)GameData.Instance.BattleLevel, gate);
            return enemy;
        }

        /// <summary>
        /// Spawns enemy id on gate at the given path position (scaled from the parent's speed to
        /// its own), moved on by up to randomPosition.
        /// </summary>
        public void SpawnAdditionEnemy(int id, float fullPosition, float parentSpeed, int gate, float randomPosition)
        {
            Spawn(id, gate).MovementController.MoveToPosition(fullPosition, parentSpeed, randomPosition);
        }

        public void Push(EnemyModel enemy, int id)
        {
            enemy.gameObject.SetActive(false);
            List<EnemyModel> free;
            if (!pool.TryGetValue(id, out free))
            {
                free = new List<EnemyModel>();
                pool[id] = free;
            }
            if (!free.Contains(enemy))
            {
                free.Add(enemy);
            }
        }

        /// <summary>Stops the waves being spawned and takes every enemy on the map back.</summary>
        public void Reload()
        {
            StopAllCoroutines();
            foreach (EnemyModel enemy in spawned)
            {
                if (enemy.gameObject.activeSelf)
                {
                    enemy.ReturnPool();
                }
            }
        }
    }
}
