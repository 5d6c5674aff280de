/*
 * Switches two circle images between two states: animated and fully opaque, or paused and half
 * transparent. It does this by playing or pausing each image's DOTweenAnimation and setting its
 * alpha to 1 or 0.5.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Gameplay
{
	public class CycleBoundStartWaveButtonController : MonoBehaviour
	{
		public Image circle1;
		public Image circle2;

		public void Play() {
			circle1.GetComponent<DOTweenAnimation>().DOPlay();
			circle2.GetComponent<DOTweenAnimation>().DOPlay();
			circle1.color = new Color(1, 1, 1, 1);
			circle2.color = new Color(1, 1, 1, 1);
		}

		public void Stop() {
			circle1.GetComponent<DOTweenAnimation>().DOPause();
			circle2.GetComponent<DOTweenAnimation>().DOPause();
			circle1.color = new Color(1, 1, 1, 0.5f);
			circle2.color = new Color(1, 1, 1, 0.5f);
		}
	}
}
