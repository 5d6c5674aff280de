/*
 * Toggles the music setting on click and swaps the button sprite and label colour to match.
 */
using UnityEngine;
using Middle;

namespace WorldMap
{
	public class MusicButtonController : ButtonController
	{
		[SerializeField] UISprite musicStatus;
		[SerializeField] UILabel textStatus;
		
		bool musicOn;
		
		private void Start()
		{
			musicOn = Config.Instance.Music;
			ViewButton();
		}
		
		void ViewButton()
		{
			if (musicOn)
			{
				musicStatus.spriteName = "button_music";
				textStatus.color = Color.white;
			}
			else
			{
				musicStatus.spriteName = "button_music_off";
				// Each channel is divided by 255 because Color takes 0–1 values, e.g. 238/255 ≈
				// 0.93.
				textStatus.color = new Color(238.0f/255,99.0f/255,96.0f/255);
			}
		}
		
		
		public override void  OnClick ()
		{
			base.OnClick();
			Config.Instance.Music = !Config.Instance.Music;
			// Play runs after the setting is flipped, so it sees the new value.
			MenuBackgroundMusic.Instance.Play();
			musicOn = Config.Instance.Music;
			ViewButton();
		}
	}
}
