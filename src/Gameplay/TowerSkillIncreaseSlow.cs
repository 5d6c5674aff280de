/*
 * Rolls a chance each time one of this tower's single-target attackers fires and, on success, arms
 * the fired bullet's TowerSkillIncreaseSlowBullet with the slow settings stored by Init.
 * Subscriptions are made once, in Awake.
 */
using MyCustom;
using UnityEngine;

namespace Gameplay
{
    public class TowerSkillIncreaseSlow :  CustomMonoBehaviour
    {
        private int slowChancePercentage;
        private int slowSpeedPercentage;
        private int slowActivationTime;
        private bool isClearBuff;

        public void Awake()
        {
            ListenToBulletFiredEvents();
        }

        void ListenToBulletFiredEvents()
        {
            // Passing true includes inactive children, so attackers switched on later are already
            // subscribed.
            TowerAttackSingleTargetController[] towerAttackSingleTargetControllers
                = GetComponentsInChildren<TowerAttackSingleTargetController>(true);
            foreach (TowerAttackSingleTargetController t in towerAttackSingleTargetControllers)
            {
                t.OnFireBullet += Attack;
            }
        }

        public void Init(int slowChancePercentage, int slowSpeedPercentage, int slowActivationTime, bool isClearBuff)
        {
            this.slowChancePercentage = slowChancePercentage;
            this.slowSpeedPercentage = slowSpeedPercentage;
            this.slowActivationTime = slowActivationTime;
            this.isClearBuff = isClearBuff;
        }

        public void Attack(BulletModel bullet, EnemyModel target)
        {
            // Random.Range(0, 100) yields 0 to 99, so a chance of 30 succeeds on 30 of 100 values;
            // 0 never succeeds and 100 always does.
            if (Random.Range(0, 100) < slowChancePercentage)
            {
                bullet.GetComponent<TowerSkillIncreaseSlowBullet>().Init(slowSpeedPercentage, slowActivationTime, isClearBuff);
            }
        }
    }
}
