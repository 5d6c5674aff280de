/*
 * Pooled glue effect that copies one enemy's position every frame until a timer or the enemy's
 * deactivation returns it to the pool.
 */
using UnityEngine;

namespace Gameplay
{
    public class GlueEffectController : EffectsController
    {
        private EnemyModel enemy;


        public GlueEffectController()
        {
        }


        public void Init(EnemyModel enemy, float activationTime)
        {
            this.enemy = enemy;
            transform.position = enemy.gameObject.transform.position;

            // Unlike the electric effect, activationTime here is already in seconds and is passed
            // on unchanged.
            CustomInvoke(ReturnToPool, activationTime);
        }



        /// <summary>
        /// Init must run before the first Update, because enemy is read here without a
        /// null check.
        /// </summary>
        private void Update()
        {
            if (enemy.gameObject.activeSelf)
            {
                transform.position = enemy.gameObject.transform.position;
            }
            else
            {
                CustomCancelInvoke(ReturnToPool);
                ReturnToPool();
            }
        }

        public override void ReturnToPool()
        {
            base.ReturnToPool();
        }
    }
}
