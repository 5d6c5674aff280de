/*
 * Scene-wide singleton for the world map UI. It holds prefab and scene references for menus and
 * popups, creates most popups on first access and switches screens together with their background
 * themes. Each lazy property instantiates a prefab under this object and caches its controller;
 * some also set a public "exist" flag so callers can check for the popup without creating it.
 * Awake caches the selection marker's tween and sprite; Start then places that marker on the
 * current or next map button and opens the main menu. Map buttons live in listMapButton, indexed
 * by the map numbers stored in user data and filled from the hierarchy through a context menu
 * command.
 */
using DG.Tweening;
using Middle;
using System.Collections.Generic;
using UnityEngine;

namespace WorldMap
{
    public class UIRootController : SingletonMonoBehaviour<UIRootController>
    {
        [SerializeField]
        private BackgroundThemeManager backgroundThemeManager;
        [SerializeField]
        private UpgradePopupController upgradePopup;
        [SerializeField]
        private UpgradeTutorialPopupController upgradeTutorialPopup;
        /// <summary>
        /// The panelMission, helpPopup, maplevel, wiki, settingPopup, askRatePopup, mainMenu,
        /// endlessMenu and leaderboardSelect objects are instantiated on demand by the lazy
        /// properties, while viewMap, warningMap and the two counters are toggled in place.
        /// </summary>
        [SerializeField]
        private GameObject wiki;
        [SerializeField]
        private GameObject maplevel;
        [SerializeField]
        private GameObject settingPopup;
        [SerializeField]
        private GameObject askRatePopup;
        [SerializeField]
        private GameObject selectedMap;
        [SerializeField]
        private GameObject viewMap;
        [SerializeField]
        private GameObject warningMap;
        [SerializeField]
        private GameObject mainMenu;
        [SerializeField]
        private GameObject endlessMenu;
        [SerializeField]
        private GameObject leaderboardSelect;
        [SerializeField]
        private GameObject upgradeTutorial;
        [SerializeField]
        private GameObject helpPopup;
        [SerializeField]
        private GameObject panelMission;
        [SerializeField]
        [Header("Player Information")]
        private GameObject startcount;
        [SerializeField]
        private GameObject diamondCount;
        [SerializeField]
        private GameObject leftBottomAnchor;
        [SerializeField]
        private GameObject rightTopAnchor;

        private WikiPopupController _wikiPopupController;
        private MissionPopupController _missionPopupController;
        private MapLevelPopupController _mapLevelPopupController;
        private SettingPopupController _settingPopupController;
        private AskRatePopupController _askRatePopupController;
        private MainMenuController _mainMenuController;
        private EndlessMenuController _endlessMenuController;
        private LeaderboardSelectPopupController _leaderboardSelectPopupController;
        private HelpPopupController _helpPopupController;

        /// <summary>
        /// Each flag is set to true by the matching lazy property when it creates its popup, and
        /// nothing in this class resets them; isShopExist and isUpgradeTutPopupExist are not set in
        /// this class.
        /// </summary>
        [HideInInspector]
        public bool isMissionExist;
        [HideInInspector]
        public bool isShopExist;
        [HideInInspector]
        public bool isWikiExist;
        [HideInInspector]
        public bool isMapLevelExist;
        [HideInInspector]
        public bool isSettingPopupExist;
        [HideInInspector]
        public bool isAskRatePopupExist;
        [HideInInspector]
        public bool isUpgradeTutPopupExist;
        [HideInInspector]
        public bool isHelpExist;

        /// <summary>
        /// Exposes the serialized upgrade popup directly; unlike the lazy properties below, it
        /// never instantiates anything.
        /// </summary>
        public UpgradePopupController upgradePopupController
        {
            get { return upgradePopup; }
        }

        [SerializeField]
        private MapsGroupController mapsGroupController;

        /// <summary>
        /// Taken from selectedMap in Awake and driven by HighLightSelectedMap and
        /// NormalSelectedMap.
        /// </summary>
        private TweenAlpha tweenAlpha;
        private UISprite uiSprite;

        /// <summary>
        /// Map buttons in hierarchy order as gathered by AddListMapButton; Start indexes this list
        /// with the current or next map number, so it needs an entry at that index.
        /// </summary>
        public List<MapButtonController> listMapButton = new List<MapButtonController>();

        public MissionPopupController missionPopupController
        {
            get
            {
                // The first get creates the popup from its prefab and caches it, and later gets
                // reuse it; assigning null through the setter makes the next get create another
                // instance, while isMissionExist stays true.
                if (_missionPopupController == null)
                {
                    GameObject popup = Instantiate(panelMission);
                    // Assigning transform.parent keeps the world scale, so localScale is reset to
                    // one to make the popup take this root's scale.
                    popup.transform.parent = this.transform;
                    popup.transform.localScale = Vector3.one;
                    _missionPopupController = popup.GetComponent<MissionPopupController>();
                    isMissionExist = true;
                }

                return _missionPopupController;
            }
            set { _missionPopupController = value; }
        }

        public UpgradeTutorialPopupController upgradeTutorialPopupController
        {
            get { return upgradeTutorialPopup; }
        }

        public HelpPopupController helpPopupController
        {
            get
            {
                if (_helpPopupController == null)
                {
                    GameObject popup = Instantiate(helpPopup);
                    popup.transform.parent = this.transform;
                    popup.transform.localScale = Vector3.one;
                    _helpPopupController = popup.GetComponent<HelpPopupController>();
                    isHelpExist = true;
                }

                return _helpPopupController;
            }
            set { _helpPopupController = value; }
        }

        public MapLevelPopupController mapLevelPopupController
        {
            get
            {
                if (_mapLevelPopupController == null)
                {
                    GameObject popup = Instantiate(maplevel);
                    popup.transform.parent = this.transform;
                    popup.transform.localScale = Vector3.one;
                    _mapLevelPopupController = popup.GetComponent<MapLevelPopupController>();
                    isMapLevelExist = true;
                }

                return _mapLevelPopupController;
            }
            set { _mapLevelPopupController = value; }
        }
        
        public WikiPopupController wikiPopupController
        {
            get
            {
                if (_wikiPopupController == null)
                {
                    GameObject popup = Instantiate(wiki);
                    popup.transform.parent = this.transform;
                    popup.transform.localScale = Vector3.one;
                    _wikiPopupController = popup.GetComponent<WikiPopupController>();
                    isWikiExist = true;
                }

                return _wikiPopupController;
            }
            set { _wikiPopupController = value; }
        }

        public SettingPopupController settingPopupController
        {
            get
            {
                if (_settingPopupController == null)
                {
                    GameObject popup = Instantiate(settingPopup);
                    popup.transform.parent = this.transform;
                    popup.transform.localScale = Vector3.one;
                    _settingPopupController = popup.GetComponent<SettingPopupController>();
                    isSettingPopupExist = true;
                }

                return _settingPopupController;
            }
            set { _settingPopupController = value; }
        }
        public AskRatePopupController AskRatePopupController
        {
            get
            {
                if (_askRatePopupController == null)
                {
                GameObject popup = Instantiate(askRatePopup);
                popup.transform.parent = this.transform;
                popup.transform.localScale = Vector3.one;
                // Goes through the property setter, which stores into the same backing field that
                // the other lazy properties assign directly.
                AskRatePopupController = popup.GetComponent<AskRatePopupController>();
                isAskRatePopupExist = true;
                }
                return _askRatePopupController;
            }
            set
            {
                _askRatePopupController = value;
            }
        }
        
        public MainMenuController mainMenuController
        {
            get
            {
                // The main menu, endless menu and leaderboard popups are created the same way but
                // set no exist flag.
                if (_mainMenuController == null)
                {
                    GameObject popup = Instantiate(mainMenu);
                    popup.transform.parent = this.transform;
                    popup.transform.localScale = Vector3.one;
                    _mainMenuController = popup.GetComponent<MainMenuController>();
                }

                return _mainMenuController;
            }
            set { _mainMenuController = value; }
        }
        
        public EndlessMenuController endlessMenuController
        {
            get
            {
                if (_endlessMenuController == null)
                {
                    GameObject popup = Instantiate(endlessMenu);
                    popup.transform.parent = this.transform;
                    popup.transform.localScale = Vector3.one;
                    _endlessMenuController = popup.GetComponent<EndlessMenuController>();
                }

                return _endlessMenuController;
            }
            set { _endlessMenuController = value; }
        }

        public LeaderboardSelectPopupController leaderboardSelectPopupController
        {
            get
            {
                if (_leaderboardSelectPopupController == null)
                {
                    GameObject popup = Instantiate(leaderboardSelect);
                    popup.transform.parent = this.transform;
                    popup.transform.localScale = Vector3.one;
                    _leaderboardSelectPopupController = popup.GetComponent<LeaderboardSelectPopupController>();
                }

                return _leaderboardSelectPopupController;
            }
            set { _leaderboardSelectPopupController = value; }
        }

        // Use this for initialization
        void Awake()
        {
            GetAllComponents();
        }

        /// <summary>
        /// Runs in Awake so uiSprite is ready before Start calls ShowSelectedMap, which sets its
        /// depth.
        /// </summary>
        private void GetAllComponents()
        {
            tweenAlpha = selectedMap.GetComponent<TweenAlpha>();
            uiSprite = selectedMap.GetComponent<UISprite>();
        }

        // Use this for initialization
        void Start()
        {
            // With the next-level highlight flag clear, the marker goes to the map last played;
            // otherwise it goes to the next map and the flag is cleared, so the highlight happens
            // on one Start only. Either way, Config records the same index as the selected map.
            if (!Middle.UserData.Instance.IsHighLightNextLevel)
            {
                ShowSelectedMap(listMapButton[Middle.UserData.Instance.currentMapPlay].parentAnchor.transform);
                Middle.Config.Instance.currentMapLevelSelected = Middle.UserData.Instance.currentMapPlay;

            }
            else
            {
                ShowSelectedMap(listMapButton[Middle.UserData.Instance.nextMapPlay].parentAnchor.transform);
                Middle.Config.Instance.currentMapLevelSelected = Middle.UserData.Instance.nextMapPlay;

                Middle.UserData.Instance.IsHighLightNextLevel = false;
            }
            // Logs the unlock state of endless maps 0 and 1.
            Debug.Log("unlock endless 1 = " + Middle.UserData.Instance.IsUnlockEndlessMap(0));
            Debug.Log("unlock endless 2 = " + Middle.UserData.Instance.IsUnlockEndlessMap(1));

            mainMenu_TurnOn();
        }

        /// <summary>
        /// Each screen's open and close is paired with the matching background space from
        /// backgroundThemeManager.
        /// </summary>
        public void mainMenu_TurnOn()
        {
            mainMenuController.Open();
            backgroundThemeManager.spaceMainMenu.Open();
        }

        public void mainMenu_TurnOff()
        {
            mainMenuController.Close();
            backgroundThemeManager.spaceMainMenu.Close();
        }

        public void viewMap_TurnOn()
        {
            viewMap.SetActive(true);
            backgroundThemeManager.spaceWorldMap.Open();

            // Opening the world map always hides the warning overlay.
            warningMap_TurnOff();
        }

        public void viewMap_TurnOff()
        {
            viewMap.SetActive(false);
            backgroundThemeManager.spaceWorldMap.Close();
        }

        public void warningMap_TurnOn()
        {
            warningMap.SetActive(true);
        }

        public void warningMap_TurnOff()
        {
            warningMap.SetActive(false);
        }

        public void endlessMenu_TurnOn()
        {
            endlessMenuController.Open();
            backgroundThemeManager.spaceEndless.Open();
        }

        public void endlessMenu_TurnOff()
        {
            endlessMenuController.Close();
            backgroundThemeManager.spaceEndless.Close();
        }

        public void leaderboardSelect_TurnOn()
        {
            leaderboardSelectPopupController.Open();
        }

        public void leaderboardSelect_TurnOff()
        {
            leaderboardSelectPopupController.Close();
        }

        /// <summary>
        /// Checks the flag first, so asking whether the panel is on does not instantiate it through
        /// the lazy property.
        /// </summary>
        public bool MissionPanel_IsOn()
        {
            return isMissionExist && missionPopupController.gameObject.activeSelf;
        }

        public void MissionPanel_Close()
        {
            // Closing the mission panel shows the star and diamond counters again.
            missionPopupController.Close();
            TurnOnPlayerInformation();
        }

        private void TurnOnPlayerInformation()
        {
            startcount.SetActive(true);
            diamondCount.SetActive(true);
        }

        public void RefreshMapTheme()
        {
            mapsGroupController.RefreshThemeUnLockStatus();
        }

        public void UnlockArea(int mapId)
        {
            // Area status in user data is updated first, so every map button reloads against the
            // new state.
            Middle.UserData.Instance.SetAreaStatus(mapId);
            ReloadAllMap();
        }

        /// <summary>
        /// Editor context-menu command that rebuilds listMapButton from the active child
        /// MapButtonControllers in hierarchy order; the list is serialized, so the command has to
        /// be run again after buttons are added or reordered.
        /// </summary>
        [ContextMenu("AddListMapButton")]
        private void AddListMapButton()
        {
            listMapButton.Clear();
            foreach (MapButtonController mapButton in transform.GetComponentsInChildren<MapButtonController>())
            {
                listMapButton.Add(mapButton);
            }
        }

        /// <summary>
        /// Each button's Reload is called in list order, so buttons missing from listMapButton are
        /// not refreshed.
        /// </summary>
        void ReloadAllMap()
        {
            foreach (MapButtonController mapButton in listMapButton)
            {
                mapButton.Reload();
            }
        }

        public void ShowSelectedMap(Transform parent)
        {
            // SetParent keeps the world position, so localPosition is zeroed afterwards to centre
            // the marker on the new anchor; a depth of 2 draws it above lower-depth widgets.
            selectedMap.transform.SetParent(parent);
            selectedMap.transform.localPosition = Vector3.zero;
            uiSprite.depth = 2;
        }

        /// <summary>
        /// Plays a quick 0.3 s looping fade from 1 to 0, then hands NormalSelectedMap to
        /// CustomInvoke with the same 0.3, about one fast cycle, to settle into the slow pulse.
        /// </summary>
        public void HighLightSelectedMap()
        {
            tweenAlpha.duration = 0.3f;
            tweenAlpha.from = 1;
            tweenAlpha.to = 0;
            tweenAlpha.style = UITweener.Style.Loop;
            tweenAlpha.PlayForward();

            CustomInvoke(NormalSelectedMap, 0.3f);
        }

        /// <summary>
        /// Slow pulse: alpha ping-pongs between 0.5 and 1 over 3 s each way.
        /// </summary>
        void NormalSelectedMap()
        {
            tweenAlpha.duration = 3;
            tweenAlpha.from = 0.5f;
            tweenAlpha.to = 1;
            tweenAlpha.style = UITweener.Style.PingPong;
            tweenAlpha.PlayForward();
        }

        /// <summary>
        /// World-space positions of the two anchor objects, read at call time so they follow any
        /// layout change.
        /// </summary>
        public Vector3 GetLeftBottomPosition()
        {
            return leftBottomAnchor.transform.position;
        }

        public Vector3 GetRightTopPosition()
        {
            return rightTopAnchor.transform.position;
        }
    }
}
