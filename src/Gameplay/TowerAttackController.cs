/*
 * Base of the components that make a tower attack; a tower that has one is an attacking tower.
 * It attacks only once built, and not while silenced.
 */
namespace Gameplay
{
    public class TowerAttackController : TowerController
    {
        protected TowerFindEnemyController finder;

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
    }
}
