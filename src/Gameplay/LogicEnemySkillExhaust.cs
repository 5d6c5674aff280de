/*
 * Lets an enemy weaken a nearby attacking tower once its health falls low. CheckSkillCondition,
 * called from outside, compares current to original health and calls ActivateExhaust, which arms
 * the skill and, unless a cooldown is running, attacks the nearest tower with a
 * TowerAttackController within SkillRange. Once armed, Update repeats the attack whenever its
 * timer has reached zero and the enemy moves at least minSpeed. The Exhaust coroutine holds the
 * enemy for the attack animation, cancels if the enemy slows below minSpeed, and otherwise puts a
 * damage-reduction buff and effect on the tower and starts the cooldown.
 */
namespace Gameplay
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using GALDETRO.Core.Architecture;
    using JetBrains.Annotations;
    using UnityEngine;

    public class LogicEnemySkillExhaust : EnemyController
    {
        [SerializeField] private float attackAnimationDuration = 1f;
        [SerializeField] private float minSpeed = 0.05f;

        [Header("Level paramerters")]
        [SerializeField] private Parameters parameters1;
        [SerializeField] private Parameters parameters2;
        [SerializeField] private Parameters parameters3;

        private Parameters parameter;

        /// <summary>
        /// Seconds until Update may attack again; counts down only while the skill is armed and no
        /// attack is running.
        /// </summary>
        private float timeTracking;

        [SerializeField]
        private Boss1DamageObject damageObjectPrototype;

        private bool isActiveSkill;
        private bool isAttacking;
        /// <summary>
        /// Set for the length of an attack and its cooldown; only ActivateExhaust checks it, while
        /// Update relies on timeTracking instead.
        /// </summary>
        private bool isCooldowning;
        private Coroutine coolDownCoroutine;

        private float originHealth;
        private float currentHealth;

        private EnemyHealthController enemyHealthController;


        private string reduceDamageBuffKey = "DamageDecrementCommon";

        private List<TowerModel> listTowerEffected = new List<TowerModel>();

        [Space, SerializeField]
        private OrderedEventDispatcher onStartAttack = new OrderedEventDispatcher();

        [SerializeField]
        private OrderedEventDispatcher onFinishAttack = new OrderedEventDispatcher();

        [SerializeField]
        private OrderedEventDispatcher onCancelAttack = new OrderedEventDispatcher();

        public override void OnAppear()
        {
            base.OnAppear();
            SetParameter();
            this.timeTracking = this.parameter.CoolDownTimeSecond;            
            this.originHealth = this.EnemyModel.OrginalParameter.health;
            this.isActiveSkill = false;
            this.isAttacking = false;
            this.isCooldowning = false; 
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

        private void Awake()
        {
            this.enemyHealthController = this.GetComponent<EnemyHealthController>();
        }

        private void Update()
        {
            if (!this.isActiveSkill) return;

            if (this.isAttacking) return;

            if(ShouldAttack())
            {
                this.GetTowers();

                if(this.nearestAggressiveTowers.Count > 0)
                {
                    var tower = nearestAggressiveTowers[0];

                    if(tower != null)
                    {
                        StartCoroutine(this.Exhaust(tower));
                    }
                }
            }

            // Ticks after the attack check, so a frame that starts an attack leaves the timer at 0
            // until Exhaust resets it to the full cooldown on success.
            this.timeTracking = Mathf.MoveTowards(this.timeTracking, 0, Time.deltaTime);
        }

        private bool ShouldAttack()
        {
            // Both tests are needed: the timer must be exactly 0, which MoveTowards reaches
            // exactly, and the enemy must move fast enough, the same threshold that cancels an
            // attack in progress.
            return this.timeTracking == 0 && this.EnemyModel.MovementController.Speed >= minSpeed;
        }

        public void OnDrawGizmosSelected()
        {
            Gizmos.color = Color.red;
            Gizmos.DrawWireSphere(this.transform.position, this.parameter.SkillRange);
        }

        /// <summary>
        /// With original health 1000, current 300 and HealthRequire 40, 0.3 is below 0.4 and the
        /// skill activates; if original health is zero the ratio is infinite or NaN and the test
        /// fails.
        /// </summary>
        public void CheckSkillCondition()
        {
            this.currentHealth = this.enemyHealthController.CurrentHealth;
            if ((this.currentHealth/this.originHealth) < (this.parameter.HealthRequire/100f))
            {
                this.ActivateExhaust();
            }

        }

        public void ActivateExhaust()
        {
            this.isActiveSkill = true;
            if (this.isCooldowning)
            {
                return;
            }

            TowerModel tower = null;

            this.GetTowers(); 
            if (this.nearestAggressiveTowers.Count == 0)
            {
                return;
            }

            tower = this.nearestAggressiveTowers[0];


            // A coroutine cannot be started on an inactive object, so the attack is skipped then;
            // the skill stays armed for Update.
            if(gameObject.activeSelf)
              StartCoroutine(this.Exhaust(tower));
        }

        private IEnumerator CoolDownSkill()
        {
            // The wait length is read once when the coroutine starts, so it covers the
            // timeTracking set just before it began.
            yield return new WaitForSeconds(this.timeTracking);
            this.isCooldowning = false; 
        }

        private IEnumerator Exhaust(TowerModel tower)
        {
            this.isAttacking = true;
            this.isCooldowning = true; 

            this.onStartAttack.Dispatch();

            EnemySoundManager.Current.PlaySkillSound(EnemyModel.Id);

            this.EnemyModel.MovementController.AddStopMovingTime(this.attackAnimationDuration);

            float waitedTime = 0;
            var cancelAttack = false;
            // Time is summed frame by frame, so a 1 s animation ends on the first frame where the
            // total reaches 1 s.
            while (waitedTime < this.attackAnimationDuration)
            {
                yield return new WaitForEndOfFrame();
                waitedTime += Time.deltaTime;

                // Cancelling skips the buff and cooldown below, so timeTracking stays at 0 and
                // Update can try again once speed recovers.
                if(this.EnemyModel.MovementController.Speed < minSpeed)
                {
                    cancelAttack = true;
                    this.onCancelAttack.Dispatch();
                    break;
                }
            }

            if(!cancelAttack)
            {
                var isPositiveForTower = false;
                tower.BuffsHolder.AddBuff(this.reduceDamageBuffKey, new Buff(isPositiveForTower, this.parameter.ReduceDamagePercentage, this.parameter.EffectDuration), BuffStackLogic.ChooseMax, BuffStackLogic.ChooseMax);

                this.CastEffectToTower(tower);

                this.timeTracking = this.parameter.CoolDownTimeSecond;

                this.coolDownCoroutine = StartCoroutine(CoolDownSkill());
            }

           

            // Runs after both a finished and a cancelled attack, so onFinishAttack follows
            // onCancelAttack on a cancel.
            this.isAttacking = false;
            this.onFinishAttack.Dispatch();
        }

        private void CastEffectToTower(TowerModel tower)
        {
            // The effect comes from the shared pool and is shown for the same EffectDuration as
            // the buff.
            var fx = GeneralObjectPool.Current.TakeInstanceByPrototype(this.damageObjectPrototype) as Boss1DamageObject;
            fx.gameObject.SetActive(true);
            var duration = this.parameter.EffectDuration;
            fx.StartAt(tower, duration);
        }

        [Serializable]
        private struct Parameters
        {
            /// <summary>
            /// Percentage of original health below which CheckSkillCondition fires.
            /// </summary>
            [SerializeField] private float healthRequire;
            [SerializeField] private float reduceDamagePercentage;
            [SerializeField] private float skillRange;
            /// <summary>
            /// Whole seconds, used both for the tower buff and for the damage effect.
            /// </summary>
            [SerializeField] private int effectDuration;
            [SerializeField] private int coolDownTimeSecond;

            public float HealthRequire
            {
                get { return this.healthRequire; }
                private set { this.healthRequire = value; }
            }

            public float ReduceDamagePercentage
            {
                get { return this.reduceDamagePercentage; }
                private set { this.reduceDamagePercentage = value; }
            }

            public float SkillRange
            {
                get { return this.skillRange; }
                private set { this.skillRange = value; }
            }

            public int CoolDownTimeSecond
            {
                get { return this.coolDownTimeSecond; }
                private set { this.coolDownTimeSecond = value; }
            }

            public int EffectDuration
            {
                get { return this.effectDuration; }
                private set { this.effectDuration = value; }
            }
        }

        // get towers in range
        private List<TowerModel> inRangeTowers = new List<TowerModel>(); 
        private List<TowerModel> inRangeAggressiveTowers = new List<TowerModel>(); // aggressive towers in range
        private List<TowerModel> nearestAggressiveTowers = new List<TowerModel>(); // nearest aggressive tower in range
        private List<float> towersSquaredDistances = new List<float>();

        /// <summary>
        /// Refreshes the working lists: towers within SkillRange of the cached position, those of
        /// them carrying a TowerAttackController, and the single nearest of those, which callers
        /// read at index 0.
        /// </summary>
        private void GetTowers()
        {
            GameData.Instance.GetInRangeTowers(this.EnemyModel.CachedPosition, this.parameter.SkillRange, this.inRangeTowers);

            this.inRangeAggressiveTowers.Clear();
            for (int i = 0; i < this.inRangeTowers.Count; i++)
            {
                var tower = this.inRangeTowers[i];
                var attackScript = tower.GetComponent<TowerAttackController>();
                if (attackScript != null)
                {
                    this.inRangeAggressiveTowers.Add(tower);
                }
            }

            GameData.Instance.GetNearestTowers(this.EnemyModel.CachedPosition, 1, this.inRangeAggressiveTowers, this.nearestAggressiveTowers, this.towersSquaredDistances);
            
        }

        /// <summary>
        /// When the object is deactivated its coroutines stop, so a running Exhaust or
        /// CoolDownSkill cannot clear these flags itself; they are reset here.
        /// </summary>
        public void OnDisable()
        {
            this.isActiveSkill = false;
            this.isAttacking = false;
            this.isCooldowning = false; 
        }
               
        /// <summary>
        /// Restarts the cooldown at CoolDownTimeSecond plus cooldownIncreaseTime, e.g. 10 + 5 = 15
        /// s, replacing any running cool-down coroutine so isCooldowning clears only after the new
        /// wait.
        /// </summary>
        public void StopSkillImmediately(int cooldownIncreaseTime)
        {
            this.timeTracking = this.parameter.CoolDownTimeSecond + cooldownIncreaseTime;
            this.isCooldowning = true; 
            if (this.coolDownCoroutine != null) StopCoroutine(this.coolDownCoroutine);
            this.coolDownCoroutine = StartCoroutine(CoolDownSkill());
            Debug.Log("After cooldown increase " + this.timeTracking);
        }
    }

}
