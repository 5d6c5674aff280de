/*
 * Toggles the vibration setting on click and shows the state through the sprite and label colour.
 */
using UnityEngine;
using Middle;

namespace WorldMap
{
	public class VibrateButtonController : ButtonController
	{
		[SerializeField] UISprite vibrateStatus;
		[SerializeField] UILabel textStatus;
		
		bool vibrateOn;
		
		private void Start()
		{
			vibrateOn = Config.Instance.Vibration;
			ViewButton();
		}
		
		void ViewButton()
		{
			if (vibrateOn)
			{
				vibrateStatus.spriteName = "button_vi";
				textStatus.color = Color.white;
			}
			else
			{
				vibrateStatus.spriteName = "button_vi_off";
				// Colour channels are divided by 255 to fit Color's 0–1 range, the same off colour
				// the other toggle buttons use.
				textStatus.color = new Color(238.0f/255,99.0f/255,96.0f/255);
			}
		}
		
		
		public override void  OnClick ()
		{
			base.OnClick();
			Config.Instance.Vibration = !Config.Instance.Vibration;
			// The cache is reread from config so the view matches the stored value.
			vibrateOn = Config.Instance.Vibration;
			ViewButton();
		}
	}
}
