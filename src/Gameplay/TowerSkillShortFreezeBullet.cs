/*
 * Fires an extra freeze arrow at the tower's first found target, limited by a cooldown. Update
 * counts time while the skill is spent and rearms it once the cooldown passes. Attack consumes the
 * charge, spawns an arrow from SpawnBullet, aims it along the gun and initializes it with zero
 * damage, a full critical chance, and the configured buff key and activation time.
 */
using UnityEngine;
using MyCustom;

namespace Gameplay
{
    [RequireComponent(typeof(TowerFindEnemyController))]
    public class TowerSkillShortFreezeBullet : CustomMonoBehaviour
    {
        private float countTime;
        private bool canAttack;
        private Parameter.Tower tower;
        TowerModel towerModel;
        TowerFindEnemyController towerFindEnemyController;
        /// <summary>
        /// Seconds; SetData converts from milliseconds.
        /// </summary>
        private float cooldownTime = 10;
        /// <summary>
        /// Passed to the arrow unchanged, without the conversion applied to cooldownTime.
        /// </summary>
        private int activationTime = 5;

        [BuffKeyAttribute(BuffKeyAttribute.KeyType.ToEnemy)] [SerializeField] private string buffKey;

        public void SetData(int cooldownTime, int activationTime)
        {
            // The cooldown arrives in milliseconds, so 8000 becomes 8 seconds.
            this.cooldownTime = cooldownTime / 1000f;
            this.activationTime = activationTime;
        }

        void Update()
        {
            // canAttack starts false, so the first shot waits a full cooldown, and each later
            // cooldown counts from the last shot.
            if (!canAttack)
            {
                countTime += Time.deltaTime;
                // The comparison is strict, so the whole cooldown must pass.
                if (countTime > cooldownTime)
                {
                    canAttack = true;
                    countTime = 0;
                }
            }
        }

        public void Awake()
        {
            towerModel = GetComponent<TowerModel>();
            towerFindEnemyController = GetComponent<TowerFindEnemyController>();
        }

        public void Attack()
        {
            if (!canAttack)
                return;
            canAttack = false;
            tower = towerModel.OriginalParameter;
            BulletModel bullet = SpawnBullet.Current.SpawnExtendBullet(ExtendBulletType.FreezeArrow);
            bullet.transform.eulerAngles = towerModel.gun.transform.eulerAngles;

            int damageRound = 0;
            int damageAir = 0;
            int percent = 0;
            // The arrow flies at 70 percent of the tower's bullet speed, stored in hundredths:
            // speed 500 gives 0.7 × 500 / 100 = 3.5.
            float bulletSpeed = 0.7f * tower.bulletSpeed / 100f;
            float attackRange = tower.attackRangeMax / 100f;
            float minRange = 0f;
            int criticalStrikeChance = 100;
            int activationTime = this.activationTime;

            bullet.transform.position = towerModel.gunBarrel.transform.position;
            bullet.gameObject.SetActive(true);
            // Targets[0] is read without a count check, so Attack needs at least one found target.
            bullet.Init(buffKey, damageRound, damageAir, percent, bulletSpeed, attackRange, minRange,
                towerFindEnemyController.Targets[0], criticalStrikeChance, activationTime, tower.isRoundAttack, tower.isAirAttack, 0, towerModel);
        }

        public void StopAttack()
        {

        }
    }
}
