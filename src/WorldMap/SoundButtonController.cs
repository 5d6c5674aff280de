/*
 * Toggles the sound setting on click and reflects it in the sprite and label colour.
 */
using UnityEngine;
using Middle;

namespace WorldMap
{
	public class SoundButtonController : ButtonController
	{
		[SerializeField] UISprite soundStatus;
		[SerializeField] UILabel textStatus;
		
		bool soundOn;
		
		private void Start()
		{
			// The cached flag is set only here and in OnClick.
			soundOn = Config.Instance.Sound;
			ViewButton();
		}
		
		void ViewButton()
		{
			if (soundOn)
			{
				soundStatus.spriteName = "button_sound";
				textStatus.color = Color.white;
			}
			else
			{
				soundStatus.spriteName = "button_sound_off";
				textStatus.color = new Color(238.0f/255,99.0f/255,96.0f/255);
			}
		}
		
		
		public override void  OnClick ()
		{
			base.OnClick();
			Config.Instance.Sound = !Config.Instance.Sound;
			// Reads the value back from config rather than negating soundOn, keeping the cache in
			// step with the stored setting.
			soundOn = Config.Instance.Sound;
			ViewButton();
		}
	}
}
