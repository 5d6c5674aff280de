/*
 * Boss skill that periodically gives the boss damage reduction. Update counts the cooldown down
 * and starts BuffArmor when it reaches zero while the boss moves at least minSpeed. BuffArmor
 * starts a separate timer that plays the "di" animation after the effect time and stops the boss
 * for the attack animation. After the fraction attackAnimationDurationRatio of that animation, it
 * applies the ReduceReceiveDamage buff and restarts the cooldown. If the boss slows below minSpeed
 * first, no buff is applied and the cooldown stays at zero so the skill retries.
 */
using System.Collections;
using GALDETRO.Core.Architecture;
using UnityEngine;

namespace Gameplay
{
    public class LogicBoss3 : EnemyController
    {
        [HeaderAttribute("Level paramerters")]
        [SerializeField]
        Parameters parameters1;
        [SerializeField]
        Parameters parameters2;
        [SerializeField]
        Parameters parameters3;
        [SerializeField]
        [HeaderAttribute("Common setting")]
        bool activateAtStart;
        [SerializeField]
        float randomTimeDelayMin;
        [SerializeField]
        private float randomTimeDelayMax = 2;
        [SerializeField]
        private float attackAnimationDurationRatio;

        [HeaderAttribute("Effect buff")]
        private string buffKey = "ReduceReceiveDamage";

        [SerializeField]
        private float attackAnimationDuration = 1;
        [SerializeField] 
        private float minSpeed = 0.05f;
        
        [SerializeField]
        [Space(10)]
        OrderedEventDispatcher onStartAttack = new OrderedEventDispatcher();
        [SerializeField]
        OrderedEventDispatcher onFinishAttack = new OrderedEventDispatcher();
        [SerializeField]
        OrderedEventDispatcher onCancelAttack = new OrderedEventDispatcher();

        

        float timeTracking;
        Parameters parameter;
        bool attacking;

        EnemyMovementController enemyMovementController;
        Animator anim;


        [System.Serializable]
        struct Parameters
        {
            [SerializeField]
            int receiveDamageReducePercentage;
            [SerializeField]
            float effectTimeSecond;
            [SerializeField]
            float coolDownTimeSecond;

            /// <summary>
            /// The setters are private and nothing here adjusts these values, so each level's
            /// numbers are used exactly as set in the inspector.
            /// </summary>
            public int ReceiveDamageReducePercentage { get => receiveDamageReducePercentage; private set => receiveDamageReducePercentage = value; }
            public float EffectTimeSecond { get => effectTimeSecond; private set => effectTimeSecond = value; }
            public float CoolDownTimeSecond { get => coolDownTimeSecond; private set => coolDownTimeSecond = value; }
        }

        public override void OnAppear()
        {
            base.OnAppear();
            SetParameter();
            // Resetting attacking here means a boss reused from the pool never starts blocked by
            // an attack that was left unfinished.
            attacking = false;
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
                    throw new System.NotImplementedException();
            }
        }

        void Start()
        {
            enemyMovementController = EnemyModel.MovementController;
            anim = GetComponent<Animator>();
        }


        public void Update()
        {
            if (attacking) return;

            if (ShouldAttack())
            {
                StartCoroutine(BuffArmor());
            }

            timeTracking = Mathf.MoveTowards(timeTracking, 0, Time.deltaTime);
        }

        private bool ShouldAttack()
        {
            return timeTracking == 0 && EnemyModel.MovementController.Speed >= minSpeed;
        }
        
        IEnumerator BuffArmor()
        {
            attacking = true;
            onStartAttack.Dispatch();
            
            // The animation timer starts before the cancel check, so "di" plays after
            // EffectTimeSecond even if the attack is then cancelled.
            if (gameObject.activeSelf)
            {
                StartCoroutine(buffEffect());
            }


            EnemySoundManager.Current.PlaySkillSound(EnemyModel.Id);
            EnemyModel.MovementController.AddStopMovingTime(attackAnimationDuration);
            float waitedTime = 0;
            bool cancelAttack = false;
            // For example, a 1 s animation with a ratio of 0.5 applies the buff 0.5 s in.
            float timeToApplyBuff = attackAnimationDuration * attackAnimationDurationRatio;
            while (waitedTime < timeToApplyBuff)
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
                bool isPositiveForEnemy = true;
                // The buff value is the reduction percentage and it lasts EffectTimeSecond.
                // ChooseMax settles any overlap with the same buff already on the boss.
                EnemyModel.BuffsHolder.AddBuff(buffKey, new Buff(isPositiveForEnemy, parameter.ReceiveDamageReducePercentage, parameter.EffectTimeSecond), BuffStackLogic.ChooseMax, BuffStackLogic.ChooseMax);
                timeTracking = parameter.CoolDownTimeSecond;

                // Only a completed attack dispatches onFinishAttack; a cancelled one dispatches
                // only onCancelAttack.
                onFinishAttack.Dispatch();
            }

            attacking = false;
        }


        IEnumerator buffEffect()
        {
            yield return new WaitForSeconds(parameter.EffectTimeSecond);
            anim.Play("di");
        }

        public void OnDisable()
        {
            attacking = false;
        }

        public void StopSkillImmediately(int cooldownIncreaseTime)
        {
            timeTracking = parameter.CoolDownTimeSecond + cooldownIncreaseTime;
            // Fires onCancelAttack even when no attack is running. It does not stop a BuffArmor in
            // progress, which resets the cooldown itself when it completes.
            onCancelAttack.Dispatch();
            Debug.Log("After cooldown increase " + timeTracking);
        }
    }
}
