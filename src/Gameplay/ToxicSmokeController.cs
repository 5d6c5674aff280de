/*
 * A pooled toxic smoke cloud that damages and slows enemies inside its circular trigger. Init
 * activates it at a position with a collider radius and the hit values, and schedules ReturnPool
 * after activationTime. ReturnPool deactivates it and hands it back to SpawnToxicSmoke. A static
 * list shared by all clouds lets each enemy take one hit per physics step however many clouds
 * overlap it, and damage is scaled by the frame time so it adds up per second.
 */
using MyCustom;
using System.Collections.Generic;
using UnityEngine;

namespace Gameplay
{
    public class ToxicSmokeController : CustomMonoBehaviour
    {
        [SerializeField]
        [BuffKeyAttribute(BuffKeyAttribute.KeyType.ToEnemy)]
        private string buffKey;
        private int activationTime;
        private string slowBuffKey;

        private int damageRound;
        private int damageAir;
        private int criticalStrikeChance;
        private int slowPercentEnemy;
        private int slowTimeEnemy;
        public DamageFXType damageFXType;

        private CircleCollider2D circleCollider2D;
        /// <summary>
        /// Shared by every cloud, and any cloud's FixedUpdate clears it, so an enemy inside several
        /// clouds is hit by only one of them each step.
        /// </summary>
        private static List<EnemyModel> damagedEnemies = new List<EnemyModel>();

        private void Awake()
        {
            circleCollider2D = GetComponent<CircleCollider2D>();
        }


        public void OnAppear()
        {
            // activationTime is in milliseconds, so 3000 returns the cloud after 3 seconds.
            CustomInvoke(ReturnPool, activationTime / 1000f);
        }

        public void CancelAutoReturnPool()
        {
            CustomCancelInvoke(ReturnPool);
        }


        public void Init(Vector3 pos, float range, int activationTime,
            string slowBuffKey, int damageRound, int damageAir,
            int criticalStrikeChance, int slowPercentEnemy, int slowTimeEnemy, DamageFXType damageFXType)
        {
            // Activating first lets an inactive pooled instance be reused.
            gameObject.SetActive(true);
            this.transform.position = pos;
            // Sets the hit area to the range supplied by the bullet.
            circleCollider2D.radius = range;
            this.activationTime = activationTime;

            this.slowBuffKey = slowBuffKey;
            this.damageRound = damageRound;
            this.damageAir = damageAir;
            this.criticalStrikeChance = criticalStrikeChance;
            this.slowPercentEnemy = slowPercentEnemy;
            this.slowTimeEnemy = slowTimeEnemy;
            this.damageFXType = damageFXType;
            OnAppear();
        }

        public void OnTriggerStay2D(Collider2D coll)
        {
            if ((coll.gameObject.tag == GameData.ENEMY_TAG))
            {
                EnemyModel enemy = coll.gameObject.GetComponent<EnemyModel>();
                if (!damagedEnemies.Contains(enemy))
                {
                    damagedEnemies.Add(enemy);
                    // Inside a physics callback deltaTime is the fixed step, so a damage of 10
                    // with a 0.02 s step deals 0.2 per step, or 10 per second.
                    AttackEnemy(enemy, Time.deltaTime);
                }
            }
        }

        public void FixedUpdate()
        {
            if (damagedEnemies.Count > 0)
            {
                damagedEnemies.Clear();
            }
        }

        private void AttackEnemy(EnemyModel enemy, float damageScale)
        {
            // ProcessDamage gets zero damage here and carries only the slow, effect and critical
            // chance; the health loss comes from ReduceHealth below.
            enemy.ProcessDamage(slowBuffKey, 0, 0,
                slowPercentEnemy, slowTimeEnemy, damageFXType, criticalStrikeChance);
            enemy.HealthController.ReduceHealth((enemy.IsAir ? damageAir : damageRound) * damageScale);
        }


        public void ReturnPool()
        {
            // Deactivating stops trigger callbacks before the cloud goes back to the pool.
            gameObject.SetActive(false);

            SingletonMonoBehaviour<SpawnToxicSmoke>.Instance.PushToxicSmoke(this);
        }
    }
}
