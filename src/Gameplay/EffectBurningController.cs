namespace Gameplay
{
	public class EffectBurningController : EffectsController
	{
		EnemyModel enemyController;

		public void Init(EnemyModel enemyController, float burningTime) {
			this.enemyController = enemyController;
			transform.position = enemyController.gameObject.transform.position;

			CustomInvoke(ReturnToPool, burningTime / 1000);
		}

		void Update() {
			if(enemyController.gameObject.activeSelf) {
				transform.position = enemyController.gameObject.transform.position;
			}
			else {
				CustomCancelInvoke(ReturnToPool);
				ReturnToPool();
			}
		}

		public override void ReturnToPool() {
			SingletonMonoBehaviour<BurningEffectManager>.Instance.RemoveEnemyOutListActivation(enemyController);
			base.ReturnToPool();
		}
	}
}
