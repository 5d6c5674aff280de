/*
 * Spawns extra enemies from this enemy on demand. OnAppear picks the level's parameter set and
 * records the gate from SpawnEnemy, Start caches the movement controller, and CreateMinion, called
 * from outside, plays the skill sound and spawns the minions at the enemy's current tween position
 * with its original speed.
 */
namespace Gameplay
{
    using System;
    using GALDETRO.Core.Architecture;
    using JetBrains.Annotations;
    using UnityEngine;
    using Item = Persistent.Inventory.Item;

    public class LogicEnemySkillCreateOthers : EnemyController
    {
        [Header("Level paramerters")]
        [SerializeField] private Parameters parameters1;
        [SerializeField] private Parameters parameters2;
        [SerializeField] private Parameters parameters3;

        private Parameters parameter = new Parameters();

        [Header("Common setting")]
        private EnemyMovementController enemyMovementController;
        [SerializeField] private float randomTimeDelayMin = 0;
        [SerializeField] private float randomTimeDelayMax = 2f;
        [SerializeField] private float randomPosition = 0f;
        private int currentGate = 0;
        public override void OnAppear()
        {
            base.OnAppear();
            SetParameter();
            // Read once per appearance, so minions spawned later reuse the gate current at that
            // moment.
            currentGate = SpawnEnemy.Current.currentGateEnemy13;       
        }

        /// <summary>
        /// Copies the preset for EnemyModel.Level 0, 1 or 2; any other level throws.
        /// </summary>
        private void SetParameter()
        {
            switch (this.EnemyModel.Level)
            {
                case 0:
                    this.parameter = this.parameters1;
                    break;
                case 1:
                    this.parameter = this.parameters2;
                    break;
                case 2:
                    this.parameter = this.parameters3;
                    break;
                default:
                    throw new NotImplementedException();
            }
        }

        private void Start()
        {
            this.enemyMovementController = this.EnemyModel.MovementController;
        }


        /// <summary>
        /// A MinionAmount of 3 runs the loop three times, spawning three MinionId enemies from one
        /// position; zero or less spawns none, yet the sound still plays. Relies on Start having
        /// cached the movement controller.
        /// </summary>
        public void CreateMinion()
        {
            EnemySoundManager.Current.PlaySkillSound(EnemyModel.Id);
            for (var i = 0; i < this.parameter.MinionAmount; i++)
                SpawnEnemy.Current.SpawnAdditionEnemy(this.parameter.MinionId, enemyMovementController.Tween.fullPosition,  enemyMovementController.OriginSpeed, currentGate, randomPosition);
        }
                          

        public void OnDisable()
        {
        }

        [Serializable]
        private struct Parameters
        {
            [SerializeField] private int minionAmount;
            [SerializeField] private int minionId;

            public int MinionAmount
            {
                get { return this.minionAmount; }
                set { this.minionAmount = value; }
            }

            public int MinionId
            {
                get { return this.minionId; }
                set { this.minionId = value; }
            }
        }

    }

}
