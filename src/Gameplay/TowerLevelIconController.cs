/*
 * Periodically flips the level icon by tweening scale x to its negative and back, 0.5 each way.
 * OnDisable cancels the pending run, and OnEnable restores the captured scale.
 */
using DG.Tweening;
using MyCustom;
using UnityEngine;

namespace Gameplay {
	public class TowerLevelIconController : CustomMonoBehaviour {
		private int delayTime = 2;
		private Vector3 startScale = Vector3.zero;

		private void OnEnable () {
			delayTime = 2;
			InvokeEffect ();

			if (!startScale.Equals(Vector3.zero))
			{
				this.transform.localScale = startScale;
			}
		}

		private void OnDisable () {
			CustomCancelInvoke ();
		}

		private void RankEffect () {
			if(startScale.Equals(Vector3.zero))
			{
				startScale = transform.localScale;
			}
			Sequence sequence = DOTween.Sequence ();
			sequence.Append (transform.DOScale (new Vector3 (-startScale.x, startScale.y, 0), 0.5f));
			sequence.Append (transform.DOScale (startScale, 0.5f));
			InvokeEffect ();
		}

		/// <summary>
		/// Schedules with the current delay, 2 at first, then picks the next one; the integer
		/// Random.Range returns 5 to 9.
		/// </summary>
		private void InvokeEffect () {
			CustomInvoke (RankEffect, delayTime);
			delayTime = Random.Range (5, 10);
		}
	}
}
