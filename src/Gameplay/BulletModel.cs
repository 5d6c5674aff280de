/*
 * A tower's bullet: Init gives it its damage, slow, speed and range, its target and the tower that
 * fired it. It flies to the target, hits it (or every enemy in its area), shows its explosion and
 * goes back to the pool; ReturnPool sends it back at once. Subclasses change how the bullet finds
 * its id and level, which pool it returns to and what explosion it shows.
 */
using System;
using System.Collections.Generic;
using GALDETRO.Core.Architecture;
using MyCustom;
using UnityEngine;

namespace Gameplay
{
    public class BulletModel : CustomMonoBehaviour
    {
        /// <summary>Tower id and level of this bullet, which pick its pool.</summary>
        public int id;
        public int level;

        public bool isInit;
        public bool inPool;

        public EnemyModel enemyAttacking;
        public int damageRound;
        public int damageAir;
        public int criticalStrikeChance;
        public int slowPercentEnemy;
        public int slowTimeEnemy;
        public DamageFXType damageFxType;

        /// <summary>Raised when the bullet reaches its target, before the damage: the skills' calls on the hit.</summary>
        [SerializeField]
        private OrderedEventDispatcher onHit = new OrderedEventDispatcher();

        private string buffKey;
        private float speed;
        private float attackRange;
        private bool isRoundAttack;
        private bool isAirAttack;
        private int bulletAoe;
        private Vector3 targetPosition;
        private float distance;

        /// <summary>The tower that fired this bullet.</summary>
        public MonoBehaviour Firerer { get; private set; }

        public event Action OnInitialized;

        /// <summary>Raised with the enemies an area hit reaches.</summary>
        public event Action<List<EnemyModel>> onDamageAoe;

        public void Init(string buffKey, int damageRound, int damageAir, int slowPercent, float speed, float attackRange, float minRange,
            EnemyModel target, int criticalStrikeChance, int slowTime, bool isRoundAttack, bool isAirAttack, int bulletAoe, TowerModel firerer)
        {
            GetIdLevelFolowName();
            this.buffKey = buffKey;
            this.damageRound = damageRound;
            this.damageAir = damageAir;
            // A freeze holds its enemy: the Freeze buff at full strength, whatever slow the caller gives.
            slowPercentEnemy = buffKey == BuffConstants.Freeze ? 100 : slowPercent;
            this.speed = speed;
            this.attackRange = attackRange;
            enemyAttacking = target;
            this.criticalStrikeChance = criticalStrikeChance;
            slowTimeEnemy = slowTime;
            this.isRoundAttack = isRoundAttack;
            this.isAirAttack = isAirAttack;
            this.bulletAoe = bulletAoe;
            Firerer = firerer;
            targetPosition = target.CachedPosition;
            distance = 0;
            gameObject.SetActive(true);
            isInit = true;
            OnInitialized?.Invoke();
        }

        bool TargetAlive => enemyAttacking != null && enemyAttacking.gameObject.activeSelf && GameData.Instance.listActiveEnemy.Contains(enemyAttacking);

        private void Update()
        {
            if (!isInit)
            {
                return;
            }
            if (TargetAlive)
            {
                targetPosition = enemyAttacking.CachedPosition;
            }
            Vector3 look = targetPosition - transform.position;
            transform.rotation = Quaternion.AngleAxis(Mathf.Atan2(look.y, look.x) * Mathf.Rad2Deg - 90f, Vector3.forward);
            float step = speed * Time.deltaTime;
            distance += step;
            transform.position = Vector3.MoveTowards(transform.position, targetPosition, step);
            if ((transform.position - targetPosition).sqrMagnitude < 0.0001f)
            {
                Hit();
            }
            else if (distance > 2 * attackRange)
            {
                ReturnPool();
            }
        }

        void Hit()
        {
            isInit = false;
            if (bulletAoe > 0)
            {
                List<EnemyModel> targets = new List<EnemyModel>();
                float range = bulletAoe / 100f;
                foreach (EnemyModel enemy in GameData.Instance.listActiveEnemy)
                {
                    if ((enemy.IsAir ? isAirAttack : isRoundAttack) && ((Vector2)(enemy.CachedPosition - targetPosition)).sqrMagnitude <= range * range)
                    {
                        targets.Add(enemy);
                    }
                }
                if (TargetAlive)
                {
                    onHit.Dispatch();
                }
                foreach (EnemyModel enemy in targets)
                {
                    enemy.ProcessDamage(buffKey, damageRound, damageAir, slowPercentEnemy, slowTimeEnemy, damageFxType, criticalStrikeChance);
                }
                onDamageAoe?.Invoke(targets);
            }
            else if (TargetAlive)
            {
                onHit.Dispatch();
                enemyAttacking.ProcessDamage(buffKey, damageRound, damageAir, slowPercentEnemy, slowTimeEnemy, damageFxType, criticalStrikeChance);
            }
            GameObject explosion = SpawnExplosion();
            if (explosion != null)
            {
                explosion.transform.position = targetPosition;
            }
            PushToPool();
        }

        /// <summary>Pooled bullets have no destroy timer, so taking one from the pool has nothing to stop.</summary>
        public void StopAutoDestroy()
        {
        }

        public void ReturnPool()
        {
            isInit = false;
            PushToPool();
        }

        /// <summary>Sets id and level from the name the pool's prefab gives it: Bullet_id_level.</summary>
        protected virtual void GetIdLevelFolowName()
        {
            string[] parts = name.Replace("(Clone)", "").Split('_');
            id = int.Parse(parts[1]);
            level = int.Parse(parts[2]);
        }

        protected virtual void PushToPool()
        {
            SpawnBullet.Current.Push(this, id, level);
        }

        /// <summary>An area bullet shows its tower's explosion.</summary>
        protected virtual GameObject SpawnExplosion()
        {
            if (bulletAoe <= 0)
            {
                return null;
            }
            ExplosionController explosion = Gameplay.SpawnExplosion.Current.GetBulletExplosion(id, level);
            explosion.gameObject.SetActive(true);
            return explosion.gameObject;
        }
    }
}
