/*
 * Applies a burning buff and matching visuals to every enemy caught in this bullet's area damage.
 * Awake subscribes to the BulletModel's AOE event, and on each hit the burning damage and duration
 * are reread from the firing tower's ultimate parameters.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Gameplay
{
    [RequireComponent(typeof(BulletModel))]
    public class Tower7Ultimate1Bullet : MonoBehaviour
    {
        /// <summary>
        /// Filled by Reset in the editor; Awake needs it set before the component runs.
        /// </summary>
        [SerializeField][HideInInspector] private BulletModel bulletModel = null;

        float damage;
        float damageDuration;
        private string burningBuffKey = "Burning";

        public void Awake()
        {
            bulletModel.onDamageAoe += BulletModel_onDamageAoe;
        }

        private void BulletModel_onDamageAoe(List<EnemyModel> aoeTargets)
        {
            GetParameters();
            foreach (EnemyModel enemy in aoeTargets)
            {          
                // Both the value and the duration use ChooseMax stack logic against any Burning
                // buff the enemy already has.
                enemy.BuffsHolder.AddBuff(burningBuffKey, new Buff(false, damage, damageDuration),BuffStackLogic.ChooseMax,BuffStackLogic.ChooseMax);
                // damageDuration is in seconds, so it goes back to milliseconds here: a
                // burningTime of 3000 becomes 3 in GetParameters, 3000 here, and 3 again for
                // PlayDamageFX.
                BurningEffect(enemy, damageDuration * 1000);
            }
        }

        void BurningEffect(EnemyModel enemy, float burningTime)
        {
            EffectsController renderedEffect = SingletonMonoBehaviour<EffectSpawner>.Instance.Spawn(EffectKey.EffectBurning);
            if (renderedEffect != null)
            {
                renderedEffect.GetComponent<EffectBurningController>().Init(enemy, burningTime);
            }
            enemy.PlayDamageFX(DamageFXType.Burning, burningTime / 1000);
        }

        void GetParameters()
        {
            // The firer must be a TowerModel whose UltimateParameter is a
            // TowersUltimateParameter_7_1, since the results of both casts are used without a null
            // check.
            TowerModel towerModel = bulletModel.Firerer as TowerModel;
            Parameter.TowersUltimateParameter_7_1 ultimateParameter = towerModel.UltimateParameter as Parameter.TowersUltimateParameter_7_1;
            damage = ultimateParameter.burningDamg;
            damageDuration = ultimateParameter.burningTime / 1000f;
        }

        public void Reset()
        {
            bulletModel = GetComponent<BulletModel>();
        }
    }
}
