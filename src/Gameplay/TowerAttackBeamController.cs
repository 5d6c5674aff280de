/*
 * Attack of a beam tower (laser, lightning): while it has a target it keeps its beam on it
 * and hurts it once a reload; when the target leaves its range or dies the beam loses it and stops.
 */
using UnityEngine;

namespace Gameplay
{
    public class TowerAttackBeamController : TowerAttackController
    {
        private float reloadTracking;

        private void Update()
        {
            EnemyModel target = Aim();
            reloadTracking -= Time.deltaTime;
            if (target != null && reloadTracking <= 0)
            {
                Parameter.Tower p = TowerModel.OriginalParameter;
                reloadTracking = TowerModel.Reload / 1000f;
                target.ProcessDamage(BuffConstants.SlowCommon, TowerModel.DamageRound, TowerModel.DamageAir, p.slowPercent, p.slowTime,
                    p.criticalStrikeChance);
            }
        }
    }
}
