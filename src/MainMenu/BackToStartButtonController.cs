/*
 * A button that starts scaled to zero so it is hidden. When shown, it plays the open animation of
 * the AnimationController on its own GameObject.
 */
using UnityEngine;
using DG.Tweening;

namespace MainMenu
{
	public class BackToStartButtonController : ButtonController 
	{
		void Start ()
		{
			transform.localScale = Vector3.zero;
		}

		public override void OnClick ()
		{
			base.OnClick();

		}

		public override void Show ()
		{
			base.Show();
			GetComponent<AnimationController>().ButtonOpen();
		}
	}
}
