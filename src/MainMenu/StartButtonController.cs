/*
 * A start button that reads slot 0 and starts loading the world map. canClick ignores every click
 * after the first, and the button's label is hidden once clicked.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MainMenu
{
	public class StartButtonController : ButtonController
	{
		private	bool	canClick;
		public	Text	text;

		void Start()
		{
			canClick = true;
		}

		public override void OnClick ()
		{
			if(!canClick) return;

			base.OnClick();
			Data.ReadWriteData.Instance.ReadSlotData(0);
			StartCoroutine(GameApplication.Instance.IELoadScene(GameApplication.WorldMapSceneName));
			canClick = false;
			text.enabled = false;
		}
	}
}
