/*
 * Boss skill that periodically silences the towers nearest the boss and marks each one with a
 * Boss1DamageObject. Update counts the cooldown down. When it reaches zero while the boss moves at
 * least minSpeed, Update gathers the towers in range and starts Attack. Attack holds the boss for
 * the animation and aborts if its speed drops under minSpeed. Otherwise it buffs every chosen
 * tower and restarts the cooldown. The attacking flag stops Update from launching a second attack
 * or ticking the cooldown while one runs.
 */
using System.Collections;
using System.Collections.Generic;
using GALDETRO.Core.Architecture;
using UnityEngine;

namespace Gameplay
{
    public class LogicBoss1 : EnemyController
    {
        [SerializeField]
        [Header("Level paramerters")]
        Parameters parameters1;
        [SerializeField]
        Parameters parameters2;
        [SerializeField]
        Parameters parameters3;
        [SerializeField]
        [Header("Common setting")]
        bool activateAtStart;
        [SerializeField]
        Boss1DamageObject damageObjectPrototype;

        [Space(10)]
        [SerializeField]
        OrderedEventDispatcher onStartAttack = new OrderedEventDispatcher();
        [SerializeField]
        OrderedEventDispatcher onFinishAttack = new OrderedEventDispatcher();
        [SerializeField]
        OrderedEventDispatcher onCancelAttack = new OrderedEventDispatcher();

        [SerializeField] 
        private float attackAnimationDuration = 1;
        [SerializeField] 
        private float minSpeed = 0.05f;
        
        float timeTracking;
        /// <summary>
        /// Holds a copy of one of the three serialized level sets. Because it is a struct, changes
        /// made to it never reach parameters1 to parameters3.
        /// </summary>
        Parameters parameter;
        bool attacking;
        List<TowerModel> inRangeTowers = new List<TowerModel>();
        List<TowerModel> nearestTowers = new List<TowerModel>();
        List<float> towersSquaredDistances = new List<float>();
        string silentBuffKey = "Silent";

        [System.Serializable]
        struct Parameters
        {
            [SerializeField]
            float coolDownTimeSecond;
            [SerializeField]
            int maxTowers;
            [SerializeField]
            float effectTimeSecond;
            [SerializeField]
            float rangeInPixel;

            public float CoolDownTimeSecond { get => coolDownTimeSecond; set => coolDownTimeSecond = value; }
            public int MaxTowers { get => maxTowers; set => maxTowers = value; }
            public float EffectTimeSecond { get => effectTimeSecond; set => effectTimeSecond = value; }
            /// <summary>
            /// The inspector value is in pixels, so 250 px gives a range of 2.5.
            /// </summary>
            public float Range => rangeInPixel / 100f; //convert pixel to grid
        }

        public override void OnAppear()
        {
            base.OnAppear();
            SetParameter();
            attacking = false;
            // With activateAtStart the first attack can fire on the first Update; otherwise the
            // boss waits a full cooldown.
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
                    // Any level other than 0, 1 or 2 throws here, so every boss level used needs
                    // its own parameter set.
                    throw new System.NotImplementedException();
            }
            ApplyBuffToCurrentParameter();
        }

        void ApplyBuffToCurrentParameter()
        {
            // The global upgrade shortens the silence, and the cut is truncated to whole seconds.
            // For example, an effect of 5 s with 30 % gives a cut of 1.5, cast to 1, which leaves
            // 4 s. The cut is applied to a fresh copy on each OnAppear, so it does not accumulate
            // across appearances.
            parameter.EffectTimeSecond -= (int)(parameter.EffectTimeSecond *
            Parameter.GlobalBuff.Instance.GetValue(Parameter.GlobalUpgradeItem.EnemyDebuffDurationCutOffPercentage) / 100f);
        }

        public void Update()
        {
            if (attacking) return;

            if (ShouldAttack())
            {
                GetTowers();
                // With no tower in range the cooldown stays at zero, so the search repeats every
                // frame until a tower is found.
                if (nearestTowers.Count > 0)
                {
                    StartCoroutine(Attack(nearestTowers));
                }
            }

            // MoveTowards stops at zero, which lets ShouldAttack test for exact equality.
            timeTracking = Mathf.MoveTowards(timeTracking, 0, Time.deltaTime);
        }

        private bool ShouldAttack()
        {
            return timeTracking == 0 && EnemyModel.MovementController.Speed >= minSpeed;
        }
        
        IEnumerator Attack(List<TowerModel> towers)
        {
            GALDETRO.GALDETROLog.Log($"LogicBoss1, attack {towers.Count} towers");
            attacking = true;
            bool isPositiveForTower = false;

            onStartAttack.Dispatch();
            EnemySoundManager.Current.PlaySkillSound(EnemyModel.Id);
            EnemyModel.MovementController.AddStopMovingTime(attackAnimationDuration);
            float waitedTime = 0;
            bool cancelAttack = false;
            while (waitedTime < attackAnimationDuration)
            {
                yield return new WaitForEndOfFrame();
                waitedTime += Time.deltaTime;
                // A cancelled attack leaves timeTracking at zero, so the skill tries again as soon
                // as the boss moves fast enough.
                if (EnemyModel.MovementController.Speed < minSpeed)
                {
                    cancelAttack = true;
                    onCancelAttack.Dispatch();
                    break;
                }
            }
            if (!cancelAttack)
            {
                foreach (var tower in towers)
                {
                    // The buff has value 1 and lasts the shortened effect time. ChooseMax decides
                    // how it combines with a Silent buff the tower already has.
                    tower.BuffsHolder.AddBuff(silentBuffKey, new Buff(isPositiveForTower, 1, parameter.EffectTimeSecond), BuffStackLogic.ChooseMax, BuffStackLogic.ChooseMax);
                    CastDamageObjectToTower(tower);
                }

                timeTracking = parameter.CoolDownTimeSecond;
            }
            attacking = false;
            onFinishAttack.Dispatch();
        }

        void CastDamageObjectToTower(TowerModel tower)
        {
            var damagegeObject = GeneralObjectPool.Current.TakeInstanceByPrototype(damageObjectPrototype) as Boss1DamageObject;
            damagegeObject.gameObject.SetActive(true);
            // The marker lasts as long as the silence and fades early if the Silent buff is
            // removed first.
            damagegeObject.StartAt(tower, parameter.EffectTimeSecond);
        }

        void GetTowers()
        {
            GameData.Instance.GetInRangeTowers(EnemyModel.CachedPosition, parameter.Range, inRangeTowers);
            // Keeps at most MaxTowers of the in-range towers. The three lists are fields that are
            // refilled on every call.
            GameData.Instance.GetNearestTowers(EnemyModel.CachedPosition, parameter.MaxTowers, inRangeTowers, nearestTowers, towersSquaredDistances);
        }

        public void OnValidate()
        {

        }

        public void StopSkillImmediately(int cooldownIncreaseTime)
        {
            // Only resets the countdown to the full cooldown plus the extra seconds. An Attack
            // already running continues and, unless it is cancelled, sets timeTracking back to the
            // plain cooldown when it ends.
            timeTracking = parameter.CoolDownTimeSecond + cooldownIncreaseTime;
            Debug.Log("After cooldown increase " + timeTracking);
        }
    }
}
