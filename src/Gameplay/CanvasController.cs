/*
 * Runs the in-game HUD, creating each popup from its prefab the first time its property is read
 * and caching it after that. The HUD text for wave, health and money is rewritten only when the
 * value in GameData has changed since the last call. Every frame, Update works out from the open
 * state of the popups whether GameData should treat a popup as open. Awake has to run before
 * Start, because Start reads missionLevelIcon and UserData to set the wave icon and the video
 * button.
 */
using DG.Tweening;
using Middle;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Gameplay
{
    // Managing all control in Game UI Canvas
    public class CanvasController : SingletonMonoBehaviour<CanvasController>
    {
        // Popup controllers
        [SerializeField, Header("Warning Ulti2 Lock")]
        private GameObject prefabWarning1 = null;
        [SerializeField]
        private Transform generalPopupParent = null;
        /// <summary>
        /// Stays null until warningUlti2LockPopupController is first read; the getter then creates
        /// and caches it.
        /// </summary>
        WarningUlti2LockPopupController _warningUlti2;
        public WarningUlti2LockPopupController warningUlti2LockPopupController
        {
            get
            {
                // Unity's overloaded null check also treats a destroyed popup as null, so the next
                // read builds a new instance from the prefab.
                if (_warningUlti2 == null)
                {
                    GameObject o = Instantiate(prefabWarning1);
                    o.transform.SetParent(generalPopupParent);
                    // The scale and position are reset after reparenting, so the popup sits
                    // centred at unit scale under its parent.
                    o.transform.localScale = Vector3.one;
                    o.transform.localPosition = Vector3.zero;
                    _warningUlti2 = o.GetComponent<WarningUlti2LockPopupController>();
                }
                return _warningUlti2;
            }
            // The setter only replaces the reference and does not destroy the old instance.
            // Setting null makes the next read create a new popup.
            set
            {
                _warningUlti2 = value;
            }
        }

        [SerializeField, Header("Setting popup")]
        private GameObject prefabSetting = null;
        [SerializeField]
        private Transform settingPopupParent = null;
        SettingPopupController _settingPopupController;
        public SettingPopupController settingPopupController
        {
            get
            {
                if (_settingPopupController == null)
                {
                    GameObject o = Instantiate(prefabSetting);
                    o.transform.SetParent(settingPopupParent);
                    o.transform.localScale = Vector3.one;
                    o.transform.localPosition = Vector3.zero;
                    _settingPopupController = o.GetComponent<SettingPopupController>();
                    // This flag is set only when the popup is created, and nothing here sets it
                    // back to false.
                    isSettingPopupExist = true;
                }
                return _settingPopupController;
            }
            set
            {
                _settingPopupController = value;
            }
        }

        [SerializeField, Header("Endgame popup")]
        private GameObject prefabEndgame = null;
        [SerializeField]
        private Transform endgamePopupParent = null;
        EndGamePupupController _endGamePupupController;
        public EndGamePupupController endGamePupupController
        {
            get
            {
                if (_endGamePupupController == null)
                {
                    GameObject o = Instantiate(prefabEndgame);
                    o.transform.SetParent(endgamePopupParent);
                    o.transform.localScale = Vector3.one;
                    o.transform.localPosition = Vector3.zero;
                    _endGamePupupController = o.GetComponent<EndGamePupupController>();
                    // Unlike the other popups, this one starts inactive, so reading the property
                    // never shows it. Whoever reads it has to activate it.
                    _endGamePupupController.gameObject.SetActive(false);
                }
                return _endGamePupupController;
            }
            set
            {
                _endGamePupupController = value;
            }
        }

        [SerializeField, Header("Endless Result popup")]
        private GameObject prefabEndlessResult = null;
        [SerializeField]
        private Transform endlessResultPopupParent = null;
        EndlessResultPopupController _endlessResultPopupController;
        public EndlessResultPopupController endlessResultPopupController
        {
            get
            {
                if (_endlessResultPopupController == null)
                {
                    GameObject o = Instantiate(prefabEndlessResult);
                    o.transform.SetParent(endlessResultPopupParent);
                    o.transform.localScale = Vector3.one;
                    o.transform.localPosition = Vector3.zero;
                    _endlessResultPopupController = o.GetComponent<EndlessResultPopupController>();
                }
                return _endlessResultPopupController;
            }
            set
            {
                _endlessResultPopupController = value;
            }
        }

        [Space, SerializeField, Header("Gameplay video ads")]
        private GameObject buttonVideoGameplay = null;
        [SerializeField]
        private GameObject prefabVideoGameplay = null;
        [SerializeField]
        private Transform gameplayVideoParent = null;
        GameplayVideoController _gameplayVideoController;
        public GameplayVideoController gameplayVideoController
        {
            get
            {
                if (_gameplayVideoController == null)
                {
                    GameObject o = Instantiate(prefabVideoGameplay);
                    o.transform.SetParent(gameplayVideoParent);
                    o.transform.localScale = Vector3.one;
                    o.transform.localPosition = Vector3.zero;
                    _gameplayVideoController = o.GetComponent<GameplayVideoController>();
                    // The flag is raised only when the popup is created, just as
                    // isSettingPopupExist is.
                    isGameplayVideoPopupExist = true;
                }
                return _gameplayVideoController;
            }
            set
            {
                _gameplayVideoController = value;
            }
        }

        [Space, SerializeField, Header("Endgame video ads")]
        private GameObject prefabVideoEndGame = null;
        [SerializeField]
        private Transform endgameVideoParent = null;
        EndGameVideoController _endGameVideoController;
        public EndGameVideoController endGameVideoController
        {
            get
            {
                if (_endGameVideoController == null)
                {
                    GameObject o = Instantiate(prefabVideoEndGame);
                    o.transform.SetParent(endgameVideoParent);
                    o.transform.localScale = Vector3.one;
                    o.transform.localPosition = Vector3.zero;
                    _endGameVideoController = o.GetComponent<EndGameVideoController>();
                    isEndgameVideoPopupExist = true;
                }
                return _endGameVideoController;
            }
            set
            {
                _endGameVideoController = value;
            }
        }

        // Things in Game UI and controllers for them
        [Space, SerializeField, Header("Game UI Infomation")]
        private Text waveMessage = null;
        [SerializeField]
        private Text missonMessage = null; public Sprite[] missionLevelIcon;
        [SerializeField]
        private Text heathMessage = null;
        [SerializeField]
        private Image waveIcon = null; public Sprite airEnemiesLevelIcon;
        [SerializeField]
        private Image blurTop = null;
        public MoneyController money; // display number of money
        public PauseButtonController pauseButtonController; // button to pause game
        public SpeedButtonController speedButtonController; // button to set speed of game
        public UpgradeTowerPopupController upgradeTowerPopupController; // button to opent upgrade popup
        public GroupChooseController groupChooseController; // all buttons to choose tower to build
        AudioSource audioSourceStar;
        [SerializeField, Space, Header("Audio clip")]
        private List<AudioClip> listAudioClipStars = new List<AudioClip>();

        /// <summary>
        /// The -1 starting values never match real game values, so the first Set...Message call
        /// always writes its text.
        /// </summary>
        int lastWave = -1;
        int lastMaxWave = -1;
        int lastMoney = -1;
        int lastHealth = -1;
        int lastMaxHealth = -1;

        public bool isSettingPopupExist;
        public bool isGameplayVideoPopupExist, isEndgameVideoPopupExist;

        [Space, SerializeField, Header("Blocking NGUI")]
        private GameObject blockingNGUIPanel = null;
        InMapStartWaveButtonsManager inMapStartWaveButtonsManager;
        /// <summary>
        /// The manager is found by a scene search on the first read, then cached. The search runs
        /// again only if the cached object is null or destroyed.
        /// </summary>
        public InMapStartWaveButtonsManager InMapStartWaveButtonsManager
        {
            get
            {
                if (inMapStartWaveButtonsManager == null)
                {
                    inMapStartWaveButtonsManager = FindObjectOfType<InMapStartWaveButtonsManager>();
                }

                return inMapStartWaveButtonsManager;
            }
        }

        [Space, Header("UI Test")]
        public GameObject uiTest;

        private void Awake()
        {
            // Shows or hides the test UI from TestConfig before any other setup.
            CheckUITest();

            // Loads the star sound prefab from Resources and places it under this canvas, so the
            // AudioSource is destroyed along with the canvas.
            GameObject _go = Instantiate(Resources.Load("AudioSources/EndGame/sfx_stars")) as GameObject;
            audioSourceStar = _go.GetComponent<AudioSource>();
            _go.transform.parent = transform;
        }

        void Start()
        {
            SetWaveIcon();
            CheckStateGameplayVideo();
        }

        void Update()
        {
            // This runs every frame, so GameData.isAPopupOpen never lags more than one frame
            // behind the popups' open state.
            UpdatePopup();
        }

        /// <summary>
        /// Sets the mission title by game mode, then shows the tower build buttons. A mode other
        /// than the two handled keeps the title that was there before.
        /// </summary>
        public void InitGame()
        {
            switch (ModeManager.Instance.gameMode)
            {
                case GameMode.CampaignMode:
                    InitMissionName_Campaign();
                    break;
                case GameMode.EndlessMode:
                    InitMissionName_Endless();
                    break;
            }

            groupChooseController.Show();
        }

        private void InitMissionName_Campaign()
        {
            // MapID counts from zero, so MapID 4 shows "MISSION 05". The "00" format pads to two
            // digits, and 100 or more shows every digit.
            int mapIDForMissonName = GameData.Instance.MapID + 1;
            missonMessage.text = "MISSION " + mapIDForMissonName.ToString("00");
        }
        private void InitMissionName_Endless()
        {
            // The count is shifted back by 20, so MapID 20 shows "ENDLESS MISSION 01".
            int mapIDForMissonName = GameData.Instance.MapID + 1 - 20;

            missonMessage.text = "ENDLESS MISSION " + mapIDForMissonName.ToString("00");
        }
        private void UpdatePopup()
        {
            GameData gameData = GameData.Instance;
            // Each lazily created popup is checked through its backing field first. Reading the
            // property alone would make its getter build the popup just to find it closed.
            gameData.isAPopupOpen = upgradeTowerPopupController.isOpen ||
                                    (_settingPopupController != null && settingPopupController.isOpen) ||
                                    (_endGamePupupController != null && endGamePupupController.isOpen) ||
                                    (_endGameVideoController != null && endGameVideoController.isOpen) ||
                                    (_gameplayVideoController != null && gameplayVideoController.isOpen);
        }

        /// <summary>
        /// Like the health and money setters, this can be called often, because text is written
        /// only when a value has changed.
        /// </summary>
        public void SetWaveMessage()
        {
            switch (ModeManager.Instance.gameMode)
            {
                case GameMode.CampaignMode:
                    SetWaveMessage_CampaignMode();
                    break;
                case GameMode.EndlessMode:
                    SetWaveMessage_Endless();
                    break;
            }
        }

        private void SetWaveMessage_CampaignMode()
        {
            int wave = GameData.Instance.CurrentWave;
            int totalWave = GameData.Instance.TotalWave;
            // The text is rebuilt when either the current wave or the total changes. For example,
            // 3 of 10 shows "WAVE 3/10".
            if (wave != lastWave || totalWave != lastMaxWave)
            {
                waveMessage.text = string.Format("WAVE {0}/{1}", wave, totalWave);
                lastWave = wave; lastMaxWave = totalWave;
            }
        }
        private void SetWaveMessage_Endless()
        {
            // Endless mode has no total, so only the count of waves passed is shown.
            int wave = GameData.Instance.TotalWavesPassed;
            if(wave != lastWave)
            {
                waveMessage.text = string.Format("WAVE {0}", wave);
                lastWave = wave;
            }
        }
        public void SetHealthMessage()
        {
            int health = GameData.Instance.CurrentHealth;
            int totalH = GameData.Instance.TotalHealth;
            // The text is rebuilt when either the current or the total health changes. For
            // example, 15 of 20 shows "15/20".
            if (health != lastHealth || lastMaxHealth != totalH)
            {
                heathMessage.text = string.Format("{0}/{1}", health, totalH);
                lastHealth = health; lastMaxHealth = totalH;
            }
        }
        public void SetMoneyMessage()
        {
            int currentMoney = GameData.Instance.Money;
            if (currentMoney != lastMoney)
            {
                // MoneyController does the formatting, and this method only filters out values
                // that have not changed.
                money.ShowMoney(currentMoney);
                lastMoney = currentMoney;
            }
        }
        private void SetWaveIcon()
        {
            BattleLevel difficultLevel = GameData.Instance.BattleLevel;

            Image img = waveIcon.GetComponent<Image>();
            // Casting the enum gives the array index, so an enum value past the array's end
            // throws. SetNativeSize then resizes the icon to the new sprite.
            img.sprite = missionLevelIcon[(int)difficultLevel];
            img.SetNativeSize();
        }
        private void CheckUITest()
        {
            uiTest.SetActive(TestConfig.Instance.UiTest);
        }
        public void blockingPanel_Open()
        {
            blockingNGUIPanel.SetActive(true);
        }
        public void blockingPanel_Close()
        {
            blockingNGUIPanel.SetActive(false);
        }
        public void ShowBlurTop(float fadeTime)
        {
            // Kills any running fade on the image so the new fade does not compete with an old
            // one.
            blurTop.DOKill();
            // Fades to half alpha. SetUpdate(true) makes the tween ignore Time.timeScale, so it
            // still plays while the game is paused.
            blurTop.DOFade(0.5f, fadeTime).SetUpdate(true);
        }
        public void HideBlurTop()
        {
            // Any fade in progress is killed first, or it would keep running and make the image
            // visible again after it was cleared.
            blurTop.DOKill();
            blurTop.color = new Color(0, 0, 0, 0);
        }

        public void PlaySoundStar(int indexStar)
        {
            // indexStar must be a valid index into listAudioClipStars. The same AudioSource is
            // reused, so each call cuts off the star sound already playing.
            audioSourceStar.clip = listAudioClipStars[indexStar];
            audioSourceStar.Play();
        }
        public void CheckStateGameplayVideo()
        {
            // The video button disappears only once both the money reward and the life reward have
            // been used. While either one is still available, it stays visible.
            if (UserData.Instance.playedGameplayVideo_ForMoney && UserData.Instance.playedGameplayVideo_ForLife)
            {
                buttonVideoGameplay.SetActive(false);
            }
            else
            {
                buttonVideoGameplay.SetActive(true);
            }
        }
        public void openPanelGameplayVideo()
        {
            // Reading the property creates the video popup on first use, and then Init is called
            // on it.
            gameplayVideoController.Init();
        }
        public Sprite GetCurrentLevelDifficultyIcon()
        {
            BattleLevel difficultLevel = GameData.Instance.BattleLevel;
            return CanvasController.Instance.missionLevelIcon[(int)difficultLevel];
        }
        /// <summary>
        /// Reload goes to the start-wave buttons through the cached lookup property, so the scene
        /// search runs at most once while the manager exists.
        /// </summary>
        public void Reload(){
            this.InMapStartWaveButtonsManager.Reload ();
        }
        public void Open(){
            this.gameObject.SetActive (true);
        }
        public void Close(){
            // Deactivating the canvas also stops Update, so GameData.isAPopupOpen keeps its last
            // value until the canvas is opened again.
            this.gameObject.SetActive (false);
        }
    }
}
