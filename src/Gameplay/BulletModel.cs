/*
 * A tower's bullet: Init gives it its damage, slow, speed and range, its target and the tower that
 * fired it. It flies to the target, hits it (or every enemy in its area), shows its explosion and
 * goes back to the pool; ReturnPool sends it back at once. Subclasses change how the bullet finds
 * its id and level, which pool it returns to and what explosion it shows.
 */
using System;
using System.Collections.Generic;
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

        /// <summary>The tower that fired this bullet.</summary>
        public MonoBehaviour Firerer { get; private set; }

        public event Action OnInitialized;

        /// <summary>Raised with the enemies an area hit reaches.</summary>
        public event Action<List<EnemyModel>> onDamageAoe;

        public void Init(string buffKey, int damageRound, int damageAir, int slowPercent, float speed, float attackRange, float minRange,
            EnemyModel target, int criticalStrikeChance, int slowTime, bool isRoundAttack, bool isAirAttack, int bulletAoe, TowerModel firerer)
        {
        }

        public void StopAutoDestroy()
        {
        }

        public void ReturnPool()
        {
        }

        /// <summary>Sets id and level.</summary>
        protected virtual void GetIdLevelFolowName()
        {
        }

        protected virtual void PushToPool()
        {
        }

        protected virtual GameObject SpawnExplosion()
        {
            return null;
        }
    }
}
