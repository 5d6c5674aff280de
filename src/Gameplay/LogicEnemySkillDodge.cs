/*
 * Gives the enemy a repeating dodge buff. Nothing happens until ActiveDodge is called; it arms the
 * skill and dodges at once, then Update counts the cooldown down each frame and dodges again when
 * it reaches zero. Each dodge adds the "Dodge" buff for ActivationTimeSecond, shows the buff
 * effect for the same time, and restarts the cooldown. OnAppear and OnDisable disarm the skill.
 */
namespace Gameplay
{
    using System;
    using System.Collections;
    using JetBrains.Annotations;
    using UnityEngine;

    public class LogicEnemySkillDodge : EnemyController
    {
        [SerializeField] private GameObject buffEffect;

        [Header("Level paramerters")]
        [SerializeField] private Parameters parameters1;
        [SerializeField] private Parameters parameters2;
        [SerializeField] private Parameters parameters3;
     
        /// <summary>
        /// Copy of one of the three presets, chosen by enemy level in SetParameter.
        /// </summary>
        private Parameters parameter;

        
        private float timeTracking;

        private bool isActiveSkill;

        [Header("Effect buff")]
        private string dodgeBuffKey = "Dodge";

        private void Update()
        {
            if (!isActiveSkill) return;

            // Mathf.MoveTowards stops exactly at 0, so this equality is reached rather than
            // stepped past.
            if(timeTracking == 0)
            {
                Dodge();
            }
            else
            {
                this.timeTracking = Mathf.MoveTowards(this.timeTracking, 0, Time.deltaTime);
            }
        }

        public override void OnAppear()
        {
            base.OnAppear();
            SetParameter();
            timeTracking = parameter.CoolDownTimeSecond;
            buffEffect.SetActive(false);
            isActiveSkill = false;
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

        private void Dodge()
        {
            this.buffEffect.SetActive(true);
            var isPositiveForEnemy = true;
            // Buff strength is ActivationChangePercentage and its duration ActivationTimeSecond;
            // the key is fixed, so repeated dodges hit the same buff entry and the stack rule
            // decides the result.
            this.EnemyModel.BuffsHolder.AddBuff(dodgeBuffKey, new Buff(isPositiveForEnemy, parameter.ActivationChangePercentage, parameter.ActivationTimeSecond), BuffStackLogic.ChooseMax, BuffStackLogic.ChooseMax);

            timeTracking = parameter.CoolDownTimeSecond; 

            // StartCoroutine fails on an inactive object, so the effect-hiding timer is only
            // started while active.
            if(gameObject.activeSelf)
              StartCoroutine(DisplayEffect());
        }

        private IEnumerator DisplayEffect()
        {
            yield return new WaitForSeconds(parameter.ActivationTimeSecond);
            DeactivateSkillFX();
        }

        private void DeactivateSkillFX()
        {
            this.buffEffect.SetActive(false);
        }


        public void ActiveDodge()
        {
            isActiveSkill = true;
            Dodge();
        }

        public void OnDisable()
        {
            isActiveSkill = false;
        }

        /// <summary>
        /// Hides the effect and pushes the next dodge back by the cooldown plus
        /// cooldownIncreaseTime seconds; with a 5 s cooldown and an increase of 3 the next dodge
        /// comes 8 s later. The buff already applied is left in place.
        /// </summary>
        public void StopSkillImmediately(int cooldownIncreaseTime)
        {
            DeactivateSkillFX();
            timeTracking = parameter.CoolDownTimeSecond + cooldownIncreaseTime;
            Debug.Log("After cooldown increase " + timeTracking);
        }

        [Serializable]
        private struct Parameters
        {
            [SerializeField] private float coolDownTimeSecond;
            [SerializeField] private float activationTimeSecond;
            [SerializeField] private float activationChangePercentage;

            public float CoolDownTimeSecond
            {
                get { return this.coolDownTimeSecond; }
                private set { this.coolDownTimeSecond = value; }
            }

            public float ActivationTimeSecond
            {
                get { return this.activationTimeSecond; }
                private set { this.activationTimeSecond = value; }
            }

            public float ActivationChangePercentage
            {
                get { return this.activationChangePercentage; }
                private set { this.activationChangePercentage = value; }
            }
        }
    }

}
