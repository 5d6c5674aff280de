/*
 * Base for tower components: it holds the tower's model and offers empty virtual hooks for
 * appearing, build completion, hell-fire start and finish, and return to the pool.
 */
using UnityEngine;

namespace Gameplay
{
	public abstract class TowerController : MyCustom.CustomMonoBehaviour
	{
		TowerModel towerModel;

		public TowerModel TowerModel {
			get { return towerModel; }
			set { towerModel = value; }
		}

		#region Behaviour
		public virtual void Initialize() {
		}

		public virtual void OnAppear() {
		}

		public virtual void OnHellFireStart() {
		}

		public virtual void OnHellFireFinish() {
		}

		public virtual void OnBuildFinished() {
		}

		public virtual void OnReturnPool() {
		}
		#endregion
	}
}
