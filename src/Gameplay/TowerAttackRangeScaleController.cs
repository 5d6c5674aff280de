/*
 * Sizes a range indicator so that its world size follows the tower's maximum attack range, given
 * the indicator's radius in pixels at unit scale.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Gameplay
{
	public class TowerAttackRangeScaleController : TowerController {
		[SerializeField]
		private float radiusInPixelAtUnitScale = 100;
		/// <summary>
		/// TowerModel must be assigned before this runs.
		/// </summary>
		public override void Initialize() {
			base.Initialize();
			var scaleF = TowerModel.OriginalParameter.attackRangeMax / radiusInPixelAtUnitScale;
			var scale = Vector3.one * scaleF;
			// Dividing by the parent's world scale cancels inherited scaling. For example, a range
			// of 300 over a radius of 100 gives 3, and a parent lossy scale of 2 turns that into a
			// local scale of 1.5.
			var parentScale = transform.parent == null ? Vector3.one : transform.parent.lossyScale;
			scale.x /= parentScale.x;
			scale.y /= parentScale.y;
			scale.z /= parentScale.z;
			transform.localScale = scale;
		}
	}
}
