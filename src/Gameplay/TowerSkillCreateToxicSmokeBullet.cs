/*
 * Turns this bullet's hit into a pooled toxic smoke cloud. Damage, critical chance, slow and
 * effect values are copied from the BulletModel. CreateToxicSmoke then takes a smoke object from
 * the SpawnToxicSmoke pool and initializes it at the target enemy's position with this component's
 * range, duration and slow buff key.
 */
using UnityEngine;
using UnityEngine.Serialization;

namespace Gameplay
{
    public class TowerSkillCreateToxicSmokeBullet : MonoBehaviour
    {
        /// <summary>
        /// Milliseconds; ToxicSmokeController converts it to seconds when scheduling its return to
        /// the pool.
        /// </summary>
        [SerializeField]
        private int activationTime;
        [SerializeField]
        private float toxicSmokeRange;
        /// <summary>
        /// FormerlySerializedAs lets data saved under the name buffKey load into slowBuffKey.
        /// </summary>
        [SerializeField]
        [BuffKeyAttribute(BuffKeyAttribute.KeyType.ToEnemy)]
        [FormerlySerializedAs("buffKey")]
        private string slowBuffKey;

        private int damageRound;
        private int damageAir;
        private int criticalStrikeChance;
        private int slowPercentEnemy;
        private int slowTimeEnemy;
        public DamageFXType damageFXType;

        BulletModel bulletModel;
        private Vector3 pos;

        void Start()
        {
            bulletModel = GetComponent<BulletModel>();
            Init();
        }

        private void Init()
        {
            damageRound = bulletModel.damageRound;
            damageAir = bulletModel.damageAir;
            criticalStrikeChance = bulletModel.criticalStrikeChance;
            slowPercentEnemy = bulletModel.slowPercentEnemy;
            slowTimeEnemy = bulletModel.slowTimeEnemy;
            damageFXType = bulletModel.damageFxType;
        }

        public void CreateToxicSmoke()
        {
            // Copying again on every call picks up changes made to the BulletModel after Start.
            Init();
            pos = bulletModel.enemyAttacking.transform.position;

            ToxicSmokeController toxicSmoke = SingletonMonoBehaviour<SpawnToxicSmoke>
                .Instance.GetToxicSmoke();
            toxicSmoke.Init(pos, toxicSmokeRange,
                activationTime, slowBuffKey,
                damageRound, damageAir, criticalStrikeChance,
                slowPercentEnemy, slowTimeEnemy, damageFXType);

        }
    }
}
