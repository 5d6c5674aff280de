/*
 * When enabled, plays a short recoil each time the single-target attack component on the same
 * object fires a bullet. The gun moves along its angle, then returns to its local origin.
 */
using UnityEngine;
using DG.Tweening;

namespace Gameplay
{
	public class TowerGunRecoilController : MonoBehaviour
	{
		[SerializeField]
		Transform gun;

		[SerializeField]
		bool useFireAnimation;
		[SerializeField]
		float deltaDistanceFireAnimation = -0.02f;

		public void Awake() {
			// The handler is subscribed only when a single-target attack component is present.
			// Without one, no recoil ever plays.
			var singleController = GetComponent<TowerAttackSingleTargetController>();
	
			if (singleController != null) {
					singleController.OnFireBullet += TowerAttackSingleTargetController_OnFireBullet;
			}
		}

		void FireAnimation() {
			// The z angle minus 90 degrees, in radians, sets the offset direction. The negative
			// default distance moves the gun opposite to that direction.
			var radian = (gun.localEulerAngles.z - 90) * Mathf.PI / 180;
			var deltaX = deltaDistanceFireAnimation * Mathf.Cos(radian);
			var deltaY = deltaDistanceFireAnimation * Mathf.Sin(radian);
			var deltaVector = new Vector3(deltaX, deltaY, 0);

			var seq = DOTween.Sequence();
			seq.Append(gun.DOLocalMove(deltaVector, Time.deltaTime));
			// The return time scales with distance: -0.02 / -0.01 gives two frames' worth of
			// deltaTime. The gun returns to local zero, not to its earlier position.
			seq.Append(gun.DOLocalMove(Vector3.zero, deltaDistanceFireAnimation / -0.01f * Time.deltaTime));
		}

		void TowerAttackSingleTargetController_OnFireBullet (BulletModel bullet, EnemyModel target)
		{
			if (useFireAnimation) {
				FireAnimation ();
			}
		}
	}
}
