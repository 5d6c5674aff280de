/*
 * Keeps a burning effect on an enemy and returns it to the pool after burningTime divided by 1000,
 * or at once if the enemy is deactivated first. Each return also removes the enemy from the
 * burning effect manager's list.
 */
namespace Gameplay
{
	public class EffectBurningController : EffectsController
	{
		EnemyModel enemy;

		public void Init(EnemyModel enemy, float burningTime) {
			this.enemy = enemy;
			transform.position = enemy.gameObject.transform.position;

			CustomInvoke(ReturnToPool, burningTime / 1000);
		}

		void Update() {
			if(enemy.gameObject.activeSelf) {
				transform.position = enemy.gameObject.transform.position;
			}
			else {
				CustomCancelInvoke(ReturnToPool);
				ReturnToPool();
			}
		}

		public override void ReturnToPool() {
			SingletonMonoBehaviour<BurningEffectManager>.Instance.RemoveEnemyOutListActivation(enemy);
			base.ReturnToPool();
		}
	}
}
