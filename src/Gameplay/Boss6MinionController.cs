/*
 * Pooled projectile that flies from a launch point to a tower. When OnFinishEvent is called, it
 * returns that tower to its pool and leaves an explosion. It follows its target through the
 * tower's events: an upgrade swaps in the new tower, and a pool return clears the target, so
 * arrival then only explodes. Every exit, including a gameplay reload, goes through ReturnPool,
 * which unsubscribes and deactivates the minion.
 */
using GALDETRO.FenleFen.Ext;
using UnityEngine;

namespace Gameplay
{
	public class Boss6MinionController : GeneralPoolMember
	{
		public TowerModel target;
		[SerializeField]
		private float moveSpeed;
		private string buffKey;
		private float durationTime;
		private float reduceDamagePercentage;


		private WildMover wildMover;

		private void Start ()
		{
			GameplayManager.Instance.OnReloadEvent += Instance_OnReloadEvent;
			wildMover = GetComponent<WildMover> ();
		}

		public void Init (Transform originPosition, TowerModel target)
		{
			this.target = target;
			gameObject.SetActive (true);
			// Init can run before Start on a freshly taken instance, so the mover is fetched here
			// too.
			if (wildMover == null)
			{
				wildMover = GetComponent<WildMover> ();
			}
			this.wildMover.StartMoving (originPosition.position, target.transform.position);
			ListenToTargetEvents ();
		}

		public void OnFinishEvent ()
		{
			// Unity's implicit bool is false for a cleared target as well as a destroyed one.
			if (target)
			{
				CastSkill ();
				Explosion ();
			}
			else
			{
				Explosion ();
			}
		}

		private void Instance_OnReloadEvent ()
		{
			ReturnPool ();
		}

		public void OnDestroy ()
		{
			GameplayManager.Instance.OnReloadEvent -= Instance_OnReloadEvent;
		}

		private void ListenToTargetEvents ()
		{
			target.OnUpgrade += Target_OnUpgrade;
			target.OnReturnToPool += Target_OnReturnToPool;
		}

		private void UnlistenToTargetEvents ()
		{
			target.OnUpgrade -= Target_OnUpgrade;
			target.OnReturnToPool -= Target_OnReturnToPool;
		}

		private void Target_OnReturnToPool (TowerModel obj)
		{
			UnlistenToTargetEvents ();
			target = null;
		}

		private void Target_OnUpgrade (TowerModel oldTower, TowerModel newTower)
		{
			UnlistenToTargetEvents ();
			target = newTower;
			ListenToTargetEvents ();
		}

		private void CastSkill ()
		{
			// Unsubscribing first keeps the tower's own pool-return event from reaching this
			// minion. The later unsubscribe in ReturnPool is then a harmless no-op.
			UnlistenToTargetEvents ();
			target.ReturnPool (false);
		}

		private void Explosion ()
		{
			GameObject explosion = SpawnBulletExplosionController.Instance.GetExplosion (6);
			explosion.gameObject.SetActive (true);
			explosion.gameObject.transform.position = transform.position;
			ReturnPool ();
		}

		private void ReturnPool ()
		{
			if (target)
			{
				UnlistenToTargetEvents ();
			}
			gameObject.SetActive (false);
			TryReturnToPool ();
		}
	}
}
