/*
 * Attack of a tower that fires one bullet at a time at its current target, raising OnFireBullet
 * with the bullet and the target each time it fires; the electric tower's shots run along its beam.
 */
using System;
using UnityEngine;

namespace Gameplay
{
    public class TowerAttackSingleTargetController : TowerAttackController
    {
        public event Action<BulletModel, EnemyModel> OnFireBullet;

        /// <summary>Raised after each shot: the skills that act when the tower fires (the freeze arrow).</summary>
        [SerializeField]
        private GALDETRO.Core.Architecture.OrderedEventDispatcher onFire = new GALDETRO.Core.Architecture.OrderedEventDispatcher();

        private float reloadTracking;

        public override void OnBuildFinished()
        {
            base.OnBuildFinished();
            reloadTracking = 0;
        }

        private void Update()
        {
            reloadTracking -= Time.deltaTime;
            EnemyModel target = Aim();
            if (reloadTracking <= 0 && target != null)
            {
                reloadTracking = TowerModel.Reload / 1000f;
                Fire(target);
            }
        }

        void Fire(EnemyModel target)
        {
            Parameter.Tower p = TowerModel.OriginalParameter;
            BulletModel bullet = SpawnBullet.Current.Get(TowerModel.Id, TowerModel.Level);
            bullet.transform.position = TowerModel.gunBarrel != null ? TowerModel.gunBarrel.position : transform.position;
            bullet.Init(BuffConstants.SlowCommon, TowerModel.DamageRound, TowerModel.DamageAir, p.slowPercent, p.bulletSpeed / 100f,
                p.attackRangeMax / 100f, p.attackRangeMin / 100f, target, p.criticalStrikeChance, p.slowTime, p.isRoundAttack, p.isAirAttack,
                p.bulletAoe, TowerModel);
            GetComponent<TowerSoundController>().PlayAttackEfx();
            OnFireBullet?.Invoke(bullet, target);
            onFire.Dispatch();
        }
    }
}
