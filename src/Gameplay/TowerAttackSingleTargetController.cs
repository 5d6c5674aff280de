/*
 * Attack of a tower that fires one bullet at a time at its current target, raising OnFireBullet
 * with the bullet and the target each time it fires.
 */
using System;

namespace Gameplay
{
    public class TowerAttackSingleTargetController : TowerAttackController
    {
        public event Action<BulletModel, EnemyModel> OnFireBullet;
    }
}
