/*
 * A toggle button that flips the global music setting in MiddleDelivery, calls the menu music's
 * Play again under the new setting, and shows the on or off image that matches.
 */
using UnityEngine;

namespace MainMenu
{
	public class MusicButtonController : ButtonController
	{
		bool music;
		[SerializeField]
		GameObject imageMusicOn;
		[SerializeField]
		GameObject imageMusicOff;

		void Start () {
			SetImage();
		}

		public override void OnClick ()
		{
			base.OnClick();
			Middle.MiddleDelivery.Instance.Music	= !Middle.MiddleDelivery.Instance.Music;
			MenuBackgroundMusic.Instance.Play();
			SetImage();
		}

		void SetImage()
		{
			imageMusicOn.SetActive(Middle.MiddleDelivery.Instance.Music);
			imageMusicOff.SetActive(!Middle.MiddleDelivery.Instance.Music);
		}
	}
}
