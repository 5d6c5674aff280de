/*
 * Boss skill that periodically spawns a batch of minions at the boss's position. Update counts the
 * cooldown down and starts CreateMinions once it reaches zero while the boss moves at least
 * minSpeed. CreateMinions stops the boss for the animation and waits only the fraction
 * attackAnimationDurationRatio of it before spawning. If the boss's speed drops below minSpeed
 * during that wait, the attack is cancelled and the cooldown is left at zero. Otherwise minions
 * appear one at a time with random gaps, and then the cooldown restarts.
 */
using System;
using System.Collections;
using GALDETRO.Core.Architecture;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Gameplay
{
    public class LogicBoss2 : EnemyController
    {
        [HeaderAttribute("Level paramerters")]
        [SerializeField] private Parameters parameters1;
        [SerializeField] private Parameters parameters2;
        [SerializeField] private Parameters parameters3;
        
        [HeaderAttribute("Common setting")]
        [SerializeField] private bool activateAtStart;
        [SerializeField] private float randomTimeDelayMin;
        [SerializeField] private float randomTimeDelayMax = 2;
        [SerializeField] private float attackAnimationDurationRatio;
        [SerializeField] private float randomPosition;
        [SerializeField] private float attackAnimationDuration = 1;
        [SerializeField] private float minSpeed = 0.05f;
        
        [Space(10)]
        [SerializeField] private OrderedEventDispatcher onStartAttack = new OrderedEventDispatcher();
        [SerializeField] private OrderedEventDispatcher onFinishAttack = new OrderedEventDispatcher();
        [SerializeField] private OrderedEventDispatcher onCancelAttack = new OrderedEventDispatcher();
        
        /// <summary>
        /// Remaining cooldown in seconds; zero means the skill is ready.
        /// </summary>
        float timeTracking;
        Parameters parameter;
        bool attacking;
        EnemyMovementController enemyMovementController;

        [Serializable]
        private struct Parameters
        {
            [SerializeField] private float coolDownTimeSecond;
            [SerializeField] private int minionAmount;
            [SerializeField] private int minionId;
            
            public float CoolDownTimeSecond { get => coolDownTimeSecond; set => coolDownTimeSecond = value; }
            public int MinionAmount { get => minionAmount; set => minionAmount = value; }
            public int MinionId { get => minionId; set => minionId = value; }
        }

        public override void OnAppear()
        {
            base.OnAppear();
            SetParameter();
            timeTracking = activateAtStart ? 0 : parameter.CoolDownTimeSecond;
        }

        void SetParameter()
        {
            switch (EnemyModel.Level)
            {
                case 0:
                    parameter = parameters1;
                    break;
                case 1:
                    parameter = parameters2;
                    break;
                case 2:
                    parameter = parameters3;
                    break;
                default:
                    throw new NotImplementedException();
            }
        }

        void Start()
        {
            // Cached once here and used for the spawn position and speed; the speed check in the
            // attack goes through EnemyModel directly.
            enemyMovementController = EnemyModel.MovementController;
        }

        public void Update()
        {
            if (attacking) return;

            if (ShouldAttack())
            {
                StartCoroutine(CreateMinions());
            }

            timeTracking = Mathf.MoveTowards(timeTracking, 0, Time.deltaTime);
        }

        private bool ShouldAttack()
        {
            return timeTracking == 0 && EnemyModel.MovementController.Speed >= minSpeed;
        }
        
        IEnumerator CreateMinions()
        {
            attacking = true;
            onStartAttack.Dispatch();
            EnemyModel.MovementController.AddStopMovingTime(attackAnimationDuration);
            float waitedTime = 0;
            bool cancelAttack = false;
            // With a 1 s animation and a ratio of 0.6, spawning starts 0.6 s in. A ratio of 0
            // skips both the wait and the cancel check.
            float timeToSpawn = attackAnimationDuration * attackAnimationDurationRatio;
            while (waitedTime < timeToSpawn)
            {
                yield return new WaitForEndOfFrame();
                waitedTime += Time.deltaTime;
                if (EnemyModel.MovementController.Speed < minSpeed)
                {
                    cancelAttack = true;
                    onCancelAttack.Dispatch();
                    break;
                }
            }
            if (!cancelAttack)
            {
                EnemySoundManager.Current.PlaySkillSound(EnemyModel.Id);
                // A MinionAmount of 0 spawns nothing but still restarts the cooldown.
                for (int i = 0; i < parameter.MinionAmount; i++)
                {
                    // Each minion starts at the boss's current tween position with the boss's
                    // origin speed; randomPosition is passed on to the spawner unchanged.
                    SpawnEnemy.Current.SpawnAdditionEnemy(parameter.MinionId, enemyMovementController.Tween.fullPosition,
                        enemyMovementController.OriginSpeed, SpawnEnemy.Current.currentGateBoss2, randomPosition);
                    // A delay also follows the last minion, so the cooldown starts only after that
                    // final gap. Random.Range on floats can return either bound.
                    yield return new WaitForSeconds(Random.Range(randomTimeDelayMin, randomTimeDelayMax));
                }

                timeTracking = parameter.CoolDownTimeSecond;
            }

            attacking = false;
            onFinishAttack.Dispatch();
        }

        public void OnDisable()
        {
            // Disabling the object stops its coroutines, so a CreateMinions interrupted partway
            // would otherwise leave attacking true and block the skill when the object is reused.
            attacking = false;
        }

        public void StopSkillImmediately(int cooldownIncreaseTime)
        {
            // Replaces the countdown with the full cooldown plus the extra seconds; it does not
            // stop a CreateMinions that is already running.
            timeTracking = parameter.CoolDownTimeSecond + cooldownIncreaseTime;
            Debug.Log("After cooldown increase " + timeTracking);
        }
    }
}
