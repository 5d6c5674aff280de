/*
 * Sets up the main menu scene. It applies runtime settings, initialises the test config, loads
 * slot 0 data if none has been read, and starts the menu music. It also provides the actions
 * behind the menu buttons: loading the world map, opening an external page, and switching the
 * start and credit screens on and off.
 */
using UnityEngine;

namespace MainMenu 
{
	public class MainMenuManager : MonoBehaviour {

        [SerializeField]
        private GameObject StartScreen;

        [SerializeField]
        private GameObject Credit;

        [SerializeField]
        private GameObject CreditBG;
        
        public static	MainMenuManager	Current		{ get; set; }

		bool isFirstLoadScene = true;

		public void Awake () {
			Current = this;
			// Caps rendering at 60 fps. A sleepTimeout of -1 equals SleepTimeout.NeverSleep, so
			// the screen does not dim. Setting timeScale to 1 restores normal time if an earlier
			// scene changed it.
			Application.targetFrameRate	= 60;
			Screen.sleepTimeout = -1;
			Time.timeScale = 1;
            SingletonMonoBehaviour<TestConfigMono>.Instance.Init();
        }

		void Start() {
			// Slot 0 is read only when the config reports that no slot data has been read yet.
			if(!Middle.Config.Instance.IsReadedSlotData) {
				Data.ReadWriteData.Instance.ReadSlotData(0);
			}
			MenuBackgroundMusic.Instance.Play();
			Data.ReadWriteData.Instance.WriteDefaultDataBackToWMap();
		}

		public void LoadWorldMap()
		{
			GameApplication.Instance.LoadScene(GameApplication.WorldMapSceneName);
		}

	    public void goFanpage()
	    {
            // Opens the page in the device's default browser.
            Application.OpenURL("https://www.facebook.com/ExampleFanpage");
        }

        public void StartScreen_TurnOn()
        {
            this.StartScreen.SetActive(true);
        }

        public void StartScreen_TurnOff()
        {
            this.StartScreen.SetActive(false);
        }

        /// <summary>
        /// The credit panel and its background are always switched together.
        /// </summary>
        public void Credit_TurnOn()
        {
            this.Credit.SetActive(true);
            this.CreditBG.SetActive(true);
        }

        public void Credit_TurnOff()
        {
            this.Credit.SetActive(false);
            this.CreditBG.SetActive(false);
        }
    }
}
