/*
 * Tries the native app link first, then a browser link if focus was not lost.
 */
using UnityEngine;

namespace WorldMap
{
	public class FacebookButtonController : ButtonController
	{

		bool isLeaveApp;

		public override void OnClick ()
		{
			base.OnClick ();
			OpenFacebookPage();
            
		}

		void OpenFacebookPage()
		{
			isLeaveApp = false;

			Application.OpenURL("fb://page/100000000000000");
			
			// The string must match OpenURLBrowzer. Losing focus within this half second cancels
			// the browser fallback.
			Invoke("OpenURLBrowzer", 0.5f);


		}

		
		public void OnApplicationFocus(bool focus)
		{
			if (!focus) {
				isLeaveApp = true;
			}

			Debug.Log("isLeaveApp = " + isLeaveApp);

		}
		
		void OpenURLBrowzer()
		{
			if(!isLeaveApp)
				Application.OpenURL("http://facebook.com/100000000000000");
		}
	}
}
