/*
 * Clears slowing buffs from a badly hurt enemy for a limited time. Update drives three states:
 * NotActivated waits until no cooldown remains and health is at or below the critical value,
 * Activated strips slow buffs and counts the effect time down, and CoolingDown counts the cooldown
 * before returning to NotActivated. While activated, a handler on the enemy's buff holder removes
 * any listed slow buff the moment it is added. StopSkillImmediately forces a longer cooldown from
 * any state.
 */
namespace Gameplay
{
    using System;
    using System.Collections.Generic;
    using GALDETRO.Core.Architecture;
    using JetBrains.Annotations;
    using UnityEngine;

    public class LogicEnemySkillHaste : EnemyController
    {
        [Header("Level paramerters")]
        [SerializeField] private Parameters parameters1;
        [SerializeField] private Parameters parameters2;
        [SerializeField] private Parameters parameters3;

        [Header("Events")]
        [SerializeField] private OrderedEventDispatcher onStartSkill;
        [SerializeField] private OrderedEventDispatcher onFinishSkill;
        [SerializeField] private OrderedEventDispatcher onStopSkillImmediately;

        private Parameters parameter;
        
        private EnemyHealthController enemyHealthController;

        private float coolDownTimeTracking;

        private float effectDurationTimeTracking;

        private State currentState;
        private float criticalHealth;

        /// <summary>
        /// Buff keys treated as slows; both the initial clear and the buff-added handler use this
        /// list.
        /// </summary>
        private List<string> slowBuffs;

        /// <summary>
        /// Fills the dispatchers and slow-key list at construction; the slow list is not
        /// serialized, so this is its only source.
        /// </summary>
        public LogicEnemySkillHaste()
        {
            onStartSkill = new OrderedEventDispatcher();
            onFinishSkill = new OrderedEventDispatcher();
            onStopSkillImmediately = new OrderedEventDispatcher();

            slowBuffs = new List<string>()
            {
                "SlowCommon"
            };
        }

        public override void Initialize()
        {
            base.Initialize();
            this.enemyHealthController = this.EnemyModel.HealthController;
            this.EnemyModel.BuffsHolder.OnBuffValueChanged += BuffsHolder_OnBuffValueChanged;
        }

        private void BuffsHolder_OnBuffValueChanged(string buffKey, bool added)
        {
            // Only additions matter, and only in the Activated state; a slow added earlier or
            // during the cooldown stays.
            if (this.currentState == State.Activated && added)
            {
                if (this.slowBuffs.Contains(buffKey))
                    this.ClearSlowBuffs();
            }
        }

        public override void OnAppear()
        {
            base.OnAppear();
            this.SetParameter();
            this.currentState = State.NotActivated;
            // Zero means the first activation can happen as soon as health is low enough.
            this.coolDownTimeTracking = 0;
            // Absolute health threshold; with original health 2000 and a percentage of 25 the
            // skill fires once health is 500 or less.
            this.criticalHealth = this.EnemyModel.OrginalParameter.health * this.parameter.CriticalHealthPercentage / 100;
        }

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

        public void Update()
        {
            switch (this.currentState)
            {
                case State.NotActivated:
                    if (this.ShouldActivate())
                    {
                        Activate();
                    }

                    break;
                case State.Activated:
                    this.effectDurationTimeTracking = Mathf.MoveTowards(this.effectDurationTimeTracking, 0, Time.deltaTime);
                    // MoveTowards lands exactly on 0, so the exact comparison ends the effect on
                    // time.
                    if (this.effectDurationTimeTracking == 0)
                    {
                        this.Deactivate();
                    }

                    break;
                case State.CoolingDown:
                    this.coolDownTimeTracking = Mathf.MoveTowards(this.coolDownTimeTracking, 0, Time.deltaTime);
                    if (this.coolDownTimeTracking == 0)
                    {
                        this.currentState = State.NotActivated;
                    }

                    break;
            }
        }

        private void Deactivate()
        {
            this.currentState = State.CoolingDown;
            this.coolDownTimeTracking = this.parameter.CoolDownTime;
            this.onFinishSkill.Dispatch();
        }

        private bool ShouldActivate()
        {
            return this.coolDownTimeTracking <= 0 && this.enemyHealthController.CurrentHealth <= this.criticalHealth;
        }

        private void Activate()
        {
            this.currentState = State.Activated;
            this.effectDurationTimeTracking = this.parameter.EffectDuration;

            this.ClearSlowBuffs();
            this.onStartSkill.Dispatch();
        }

        private void ClearSlowBuffs()
        {
            this.EnemyModel.BuffsHolder.RemoveBuffs(this.slowBuffs);
        }

        /// <summary>
        /// Ends any active effect by zeroing its timer and moves straight to CoolingDown for
        /// CoolDownTime plus cooldownIncreaseTime seconds, e.g. 4 s + 2 = 6 s, after which health
        /// is checked again.
        /// </summary>
        public void StopSkillImmediately(int cooldownIncreaseTime)
        {
            this.currentState = State.CoolingDown;
            this.coolDownTimeTracking = this.parameter.CoolDownTime + cooldownIncreaseTime;
            this.onStopSkillImmediately.Dispatch();
            this.effectDurationTimeTracking = 0;
            Debug.Log("After cooldown increase " + this.coolDownTimeTracking);
        }

        [Serializable]
        private struct Parameters
        {
            /// <summary>
            /// Inspector values are in milliseconds; the properties divide by 1000, so 1500 becomes
            /// 1.5 seconds.
            /// </summary>
            [SerializeField] private int effectDurationMillisecond;
            /// <summary>
            /// Percentage of original health; OnAppear turns it into criticalHealth.
            /// </summary>
            [SerializeField] private int criticalHealthPercentage;
            [SerializeField] private int coolDownTimeMillisecond;

            public float EffectDuration
            {
                get { return this.effectDurationMillisecond / 1000f; }
            }

            public int CriticalHealthPercentage
            {
                get { return this.criticalHealthPercentage; }
            }

            public float CoolDownTime
            {
                get { return this.coolDownTimeMillisecond / 1000f; }
            }
        }

        private enum State
        {
            NotActivated,
            Activated,
            CoolingDown
        }
    }

}
