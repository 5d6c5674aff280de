/*
 * Applies an electric slow to the bullet's target, once per arming. Init, called by
 * TowerSkillIncreaseSlow, stores the slow settings and arms the bullet. Attack disarms it and,
 * unless the ElectricEffectManager already lists the enemy, registers the enemy, lowers its speed
 * percent, plays an effect matched to its size and, if isClearBuff is set, clears its buffs.
 */
using UnityEngine;

namespace Gameplay
{
    public class TowerSkillIncreaseSlowBullet : MonoBehaviour
    {
        private int slowSpeedPercentage;
        private int slowActivationTime;
        private bool isClearBuff;
        private EnemyModel enemy;
        private TowerSkillClearEnemyBuff towerSkillclearEnemyBuff;
        /// <summary>
        /// Attack does nothing on an unarmed bullet, so each Init is good for one hit.
        /// </summary>
        private bool willAttack = false;
        private string buffkey = "SlowCommon";

        internal void Init(int slowSpeedPercentage, int slowActivationTime, bool isClearBuff)
        {
            this.slowSpeedPercentage = slowSpeedPercentage;
            this.slowActivationTime = slowActivationTime;
            this.isClearBuff = isClearBuff;

            // Used only when isClearBuff is set.
            towerSkillclearEnemyBuff = GetComponent<TowerSkillClearEnemyBuff>();

            willAttack = true;
        }

        public void Attack()
        {
            if (!willAttack)
                return;
            willAttack = false;
            enemy = GetComponent<BulletModel>().enemyAttacking;
            // Enemies already in the manager's list are skipped, so this slow does not stack on
            // the same enemy.
            if (!SingletonMonoBehaviour<ElectricEffectManager>.Instance.CheckIfEnemyIsInList(enemy))
            {
                SingletonMonoBehaviour<ElectricEffectManager>.Instance.PushEnemyIntoListActivation(enemy);
                Slow();

                if (isClearBuff)
                {
                    towerSkillclearEnemyBuff.ClearEnemyBuff(enemy);
                }
            }
        }

        void Slow()
        {
            int currentSlow = enemy.GetSpeedPercent();
            // Subtracting lowers the speed percent: speed 100 with a slow of 30 gives 70, and
            // speed 20 with a slow of 30 clamps to 0.
            currentSlow -= slowSpeedPercentage;

            currentSlow = Mathf.Clamp(currentSlow, 0, 100);

            enemy.SetSlow(buffkey, slowActivationTime, currentSlow);
            SlowEffect();
        }

        private void SlowEffect()
        {
            EffectsController renderingEffect = null;
            // Size up to 45 gets the small effect, above 45 up to 80 the medium, and above 80 the
            // large.
            if (enemy.OrginalParameter.sizePercent <= 45)
            {
                renderingEffect = SingletonMonoBehaviour<EffectSpawner>
                .Instance.Spawn(EffectKey.EffectElectricClearBuff_S);
            }
            else if (enemy.OrginalParameter.sizePercent <= 80)
            {
                if (enemy.OrginalParameter.sizePercent > 45)
                {
                    renderingEffect = SingletonMonoBehaviour<EffectSpawner>
                    .Instance.Spawn(EffectKey.EffectElectricClearBuff_M);
                }
            }
            else if (enemy.OrginalParameter.sizePercent > 80)
            {
                renderingEffect = SingletonMonoBehaviour<EffectSpawner>
                .Instance.Spawn(EffectKey.EffectElectricClearBuff_L);
            }
            if (renderingEffect != null)
            {
                renderingEffect.GetComponent<ElectricClearBuffEffectController>()
                    .Init(enemy, slowActivationTime);
            }

            // slowActivationTime is in milliseconds, so 2000 plays the effect for 2 seconds.
            enemy.PlayDamageFX(DamageFXType.ElectricBlack, slowActivationTime / 1000f);
        }
    }
}
