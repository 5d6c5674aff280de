/*
 * Carries burning settings on a bullet. Init arms it, and the first Attack call after that disarms
 * it and sets the attacked enemy on fire, unless the burning manager already lists that enemy.
 */
using UnityEngine;

namespace Gameplay
{
    public class Tower5Ultimate0Bullet : MonoBehaviour
    {
        private int burningDamg;
        private int burningTime;
        private EnemyModel enemy;
        private bool willAttack;

        [SerializeField, BuffKey(BuffKeyAttribute.KeyType.ToEnemy)]
        private string buffKey;

        internal void Init(int burningDamg, int burningTime)
        {
            this.burningDamg = burningDamg;
            this.burningTime = burningTime;
            willAttack = true;
        }

        public void Attack()
        {
            if (!willAttack)
            {
                return;
            }
            // Cleared first so that repeated Attack calls before the next Init do nothing.
            willAttack = false;
            enemy = GetComponent<BulletModel>().enemyAttacking;

            if (!SingletonMonoBehaviour<BurningEffectManager>.Instance.CheckIfEnemyIsInList(enemy))
            {
                // Listing the enemy here makes later bullets skip it while it stays listed.
                SingletonMonoBehaviour<BurningEffectManager>.Instance.PushEnemyIntoListActivation(enemy);

                BurningEffect();

                bool isPositiveForEnemy = false;
                // The buff gets burningTime divided by 1000, so 3000 becomes 3.0, while the effect
                // controller gets the raw value.
                enemy.BuffsHolder.AddBuff(buffKey, new Buff(isPositiveForEnemy, burningDamg, burningTime / 1000f), BuffStackLogic.ChooseMin, BuffStackLogic.ChooseMin);
            }
        }

        private void BurningEffect()
        {
            EffectsController effectObject = SingletonMonoBehaviour<EffectSpawner>.Instance.Spawn(EffectKey.EffectBurning);
            // If Spawn returns null, the visual effect is skipped but the damage FX still plays.
            if (effectObject != null)
            {
                effectObject.GetComponent<EffectBurningController>().Init(enemy, burningTime);
            }
            enemy.PlayDamageFX(DamageFXType.Burning, burningTime / 1000f);
        }
    }
}
