/*
 * Each frame, eases the gun's rotation toward the first target found by TowerFindEnemyController.
 */
using UnityEngine;

namespace Gameplay {
	[DisallowMultipleComponent]
	[RequireComponent (typeof(TowerFindEnemyController))]
	public class TowerLookAtEnemy : TowerController {
		private TowerFindEnemyController towerFindEnemyController;
		[SerializeField]
		private Transform gun;
		[SerializeField]
		private float angularVelocity = 360;

		public void Awake () {
			towerFindEnemyController = GetComponent<TowerFindEnemyController> ();
		}

		public void Update () {
			if (towerFindEnemyController.Targets.Count > 0) {
				LookAtPos (towerFindEnemyController.Targets[0].CachedPosition);
			}

		}

		private void LookAtPos (Vector3 posToLook) {
			Vector3 dir = posToLook - (Vector3)TowerModel.CachedPosition;
			// Adding 90 turns the gun's local −Y axis onto the target; a target straight right
			// (0°) gives 90°.
			float angle = Mathf.Atan2 (dir.y, dir.x) * Mathf.Rad2Deg + 90f;
			Quaternion rotation = Quaternion.AngleAxis (angle, Vector3.forward);
			// The Slerp fraction at 60 fps is about 0.0167 × 6.28 ≈ 0.105 of the remaining angle,
			// not a fixed degree rate.
			gun.rotation = Quaternion.Slerp (gun.rotation, rotation, Time.deltaTime * Mathf.Deg2Rad * angularVelocity);
		}
	}
}
