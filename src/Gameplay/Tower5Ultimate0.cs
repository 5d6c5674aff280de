/*
 * On Awake, subscribes to the bullet-fired event of every single-target attack controller under
 * this object, including inactive ones. Each fired bullet then receives the stored burning damage
 * and time, so Init must run before bullets fire.
 */
using UnityEngine;
using MyCustom;

namespace Gameplay
{
    public class Tower5Ultimate0 : CustomMonoBehaviour
    {
        private int burningDamg;
        private int burningTime;

        public void Init(int burningDamg, int burningTime)
        {
            this.burningDamg = burningDamg;
            this.burningTime = burningTime;
        }
        public void Awake()
        {
            ListenToBulletFiredEvents();
        }

        private void ListenToBulletFiredEvents()
        {
            TowerAttackSingleTargetController[] attackControllers = base.GetComponentsInChildren<TowerAttackSingleTargetController>(true);
            foreach (TowerAttackSingleTargetController attackController in attackControllers)
            {
                attackController.OnFireBullet += Attack;
            }
        }

        public void Attack(BulletModel bullet, EnemyModel target)
        {
            // Every fired bullet must carry a Tower5Ultimate0Bullet component.
            bullet.GetComponent<Tower5Ultimate0Bullet>().Init(burningDamg, burningTime);
        }
    }
}
