/*
 * Heals nearby wounded enemies on a cooldown. OnAppear picks the level's preset, converts its
 * cooldown to seconds and passes range and count to the required NeighborEnemies component. Each
 * frame while ready, Update walks the neighbors, restores health to every one at or below the
 * critical percentage with an effect on each, and if anyone was healed plays an effect on this
 * enemy and starts the cooldown; if no one qualified it tries again next frame.
 */
namespace Gameplay
{
    using System;
    using JetBrains.Annotations;
    using UnityEngine;

    [RequireComponent(typeof(NeighborEnemies))]
    public class LogicEnemySkillHeal : EnemyController
    {
        [Header("Level paramerters")]
        [SerializeField] private Parameters parameters1;
        [SerializeField] private Parameters parameters2;
        [SerializeField] private Parameters parameters3;

        [Header("Effect")]
        [SerializeField]
        private GeneralPoolMember healEffectSelfPrototype;

        [SerializeField]
        private GeneralPoolMember healEffectToNeighborPrototype;

        [HideInInspector]
        [SerializeField]
        private NeighborEnemies neighborEnemies;

        private Parameters parameter;
        
        
        private float coolDownTime;

        private float coolDownTimeTracking;

        /// <summary>
        /// True while the skill may cast; Update clears it after a successful cast and sets it
        /// again when the cooldown runs out.
        /// </summary>
        private bool skillReady;

        public override void Initialize()
        {
            base.Initialize();
        }

        public override void OnAppear()
        {
            base.OnAppear();
            this.SetParameter();
            this.skillReady = true;
            // The inspector cooldown is in milliseconds; 2500 becomes 2.5 seconds.
            this.coolDownTime = this.parameter.CoolDownTimeMillisecond / 1000.0f;
            // Zero with skillReady true lets the first heal happen on the first qualifying frame.
            this.coolDownTimeTracking = 0;
            this.neighborEnemies.RangeInPixels = this.parameter.RangeInPixels;
            this.neighborEnemies.NumberOfEnemies = this.parameter.NumberOfEnemies;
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

        private bool TryCastSkill()
        {
            var castSkill = false;
            var enumerator = this.neighborEnemies.GetFirst();
            // A null Value ends the walk; every neighbor is visited, so several enemies can be
            // healed in one cast.
            while (enumerator.Value != null)
            {
                if (this.TryCastSkill(enumerator.Value))
                {
                    castSkill = true;
                }

                enumerator = this.neighborEnemies.GetNextEnemy(enumerator);
            }

            if (castSkill)
            {
                this.PlayEffectSelf();
            }

            return castSkill;
        }

        private bool TryCastSkill(EnemyModel enemy)
        {
            // Both sides are percentages, so the preset value must use the same scale as
            // CurrentHealthPercentage.
            if (enemy.HealthController.CurrentHealthPercentage <= this.parameter.CriticalHealthPercentage)
            {
                enemy.HealthController.RestoreHealth(this.parameter.HealthRestore);
                this.PlayEffectNeighbor(enemy);
                return true;
            }

            return false;
        }

        private void PlayEffectSelf()
        {
            var fx = GeneralObjectPool.Current.TakeInstanceByPrototype(this.healEffectSelfPrototype);
            // Passing false keeps the effect's local offset relative to this enemy so it follows
            // it; the rotation is then copied.
            fx.transform.SetParent(transform, false);
            fx.transform.rotation = transform.rotation;
            fx.gameObject.SetActive(true);
        }

        private void PlayEffectNeighbor(EnemyModel enemy)
        {
            var fx = GeneralObjectPool.Current.TakeInstanceByPrototype(this.healEffectToNeighborPrototype);
            // Parented to the healed enemy so the effect moves with it.
            fx.transform.SetParent(enemy.transform, false);
            fx.gameObject.SetActive(true);
        }

        private void Start()
        {

        }

        public void Update()
        {
            if (this.skillReady)
            {
                if (this.TryCastSkill())
                {
                    this.coolDownTimeTracking = this.coolDownTime;
                    this.skillReady = false;
                }
            }
            else
            {
                // Not clamped, so the timer may go below zero; it is overwritten on the next cast.
                this.coolDownTimeTracking -= Time.deltaTime;
                if (this.coolDownTimeTracking <= 0)
                {
                    this.skillReady = true;
                }
            }
        }

        public void Reset()
        {
            this.neighborEnemies = this.GetComponent<NeighborEnemies>();
        }

        /// <summary>
        /// Blocks casting for the cooldown plus cooldownIncreaseTime seconds, e.g. 2.5 + 3 = 5.5 s,
        /// counting from now.
        /// </summary>
        public void StopSkillImmediately(int cooldownIncreaseTime)
        {
            this.skillReady = false;
            this.coolDownTimeTracking = this.coolDownTime + cooldownIncreaseTime;
        }
        
        [Serializable]
        private struct Parameters
        {
            [SerializeField] private float healthRestore;
            [SerializeField] private float rangeInPixels;
            [SerializeField] private int numberOfEnemies;
            [SerializeField] private float criticalHealthPercentage;
            [SerializeField] private float coolDownTimeMillisecond;

            public float HealthRestore
            {
                get { return this.healthRestore; }
            }

            public float RangeInPixels { get { return this.rangeInPixels; } }

            public int NumberOfEnemies
            {
                get { return this.numberOfEnemies; }
            }

            public float CriticalHealthPercentage
            {
                get { return this.criticalHealthPercentage; }
            }

            public float CoolDownTimeMillisecond
            {
                get { return this.coolDownTimeMillisecond; }
            }
        }
    }

}
