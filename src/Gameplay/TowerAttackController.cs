/*
 * Base of the components that make a tower attack; a tower that has one is an attacking tower.
 * It attacks only once built, and not while silenced. A tower with a beam keeps it on its current
 * target: it runs on a new target and loses it when the target leaves its range or dies.
 */
using UnityEngine;

namespace Gameplay
{
    public class TowerAttackController : TowerController
    {
        protected TowerFindEnemyController finder;
        [SerializeField] private AnimationController beam;
        private EnemyModel aimed;

        private void Awake()
        {
            finder = GetComponent<TowerFindEnemyController>();
        }

        public override void OnAppear()
        {
            base.OnAppear();
            enabled = false;
        }

        public override void OnBuildFinished()
        {
            base.OnBuildFinished();
            enabled = true;
        }

        protected bool CanAttack => !TowerModel.BuffsHolder.ContainsBuffKey("Silent") && finder.Targets.Count > 0;

        /// <summary>The target to attack now, none when it cannot attack; the beam follows it.</summary>
        protected EnemyModel Aim()
        {
            EnemyModel current = CanAttack ? finder.Targets[0] : null;
            if (current != aimed && beam != null)
            {
                beam.target = current != null ? current.gameObject : null;
                if (current != null) beam.Run();
            }
            aimed = current;
            return current;
        }

        private void OnDisable()
        {
            aimed = null;
            if (beam != null) beam.target = null;
        }
    }
}
