/*
 * Keeps the enemies a tower can attack, the first one being its current target.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Gameplay
{
    public class TowerFindEnemyController : TowerController
    {
        public List<EnemyModel> Targets { get; } = new List<EnemyModel>();

        public override void OnAppear()
        {
            base.OnAppear();
            Targets.Clear();
            enabled = false;
        }

        public override void OnBuildFinished()
        {
            base.OnBuildFinished();
            enabled = true;
        }

        public override void OnReturnPool()
        {
            base.OnReturnPool();
            Targets.Clear();
        }

        /// <summary>Enemies between the minimum and maximum range, ground or air as the tower attacks; the target kept
        /// first while it stays in range.</summary>
        private void Update()
        {
            Parameter.Tower p = TowerModel.OriginalParameter;
            float max = p.attackRangeMax / 100f, min = p.attackRangeMin / 100f;
            EnemyModel current = Targets.Count > 0 ? Targets[0] : null;
            Targets.Clear();
            foreach (EnemyModel enemy in GameData.Instance.listActiveEnemy)
            {
                float distance = ((Vector2)enemy.CachedPosition - TowerModel.CachedPosition).sqrMagnitude;
                if ((enemy.IsAir ? p.isAirAttack : p.isRoundAttack) && distance <= max * max && distance >= min * min)
                {
                    Targets.Add(enemy);
                }
            }
            if (current != null && Targets.Remove(current))
            {
                Targets.Insert(0, current);
            }
        }
    }
}
