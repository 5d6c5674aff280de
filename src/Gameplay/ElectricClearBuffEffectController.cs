/*
 * A pooled electric effect that sits on one enemy and follows it every frame. It returns to the
 * pool after a delay, or at once when the enemy's object goes inactive. Each return asks
 * ElectricEffectManager to take that enemy off its activation list before the base class handles
 * the pool.
 */
using UnityEngine;
using DG.Tweening;

namespace Gameplay
{
    public class ElectricClearBuffEffectController : EffectsController
    {
        private EnemyModel enemy;


        public ElectricClearBuffEffectController()
        {
        }

        /// <summary>
        /// Khởi tạo ban đầu khi kích hoạt hiệu ứng điện
        /// </summary>
        public void Init(EnemyModel enemy, int activationTime)
        {
            this.enemy = enemy;
            transform.position = enemy.gameObject.transform.position;

            // activationTime is in milliseconds, so 2500 becomes a 2.5 second delay before
            // ReturnToPool.
            CustomInvoke(ReturnToPool, activationTime / 1000f);
        }

        /// <summary>
        /// Chỉnh size hiệu ứng theo size dính hiệu ứng (ver may mắn)
        /// </summary>
        private void SetEffecSize(float size)
        {
            transform.localScale = new Vector2(size, size);
        }

        
        private void Update()
        {
            if (enemy.gameObject.activeSelf)
            {
                transform.position = enemy.gameObject.transform.position;
            }
            else
            {
                // The pending delayed call is cancelled first so the timer does not run
                // ReturnToPool a second time.
                CustomCancelInvoke(ReturnToPool);
                ReturnToPool();
            }
        }

        public override void ReturnToPool()
        {            
            SingletonMonoBehaviour<ElectricEffectManager>.Instance.RemoveEnemyOutListActivation(enemy);

            base.ReturnToPool();
        }
    }
}
