/*
 * Sets up the world map scene and routes the back key. Awake resets the time settings, schedules
 * hiding the loading screen and applies test overrides. Start loads save slot 0 if it is not yet
 * loaded, plays menu music and may open the rate popup. Each Update checks Escape and closes the
 * first open popup in a fixed priority order. When no popup is open, it returns to the main menu
 * panel or loads the main menu scene. canLoadScene keeps the scene from loading twice.
 */
using UnityEngine;
using Gameplay;
using Middle;

namespace WorldMap
{
    public class WorldMapManager : MonoBehaviour
    {

        /// <summary>
        /// Set in Awake to the newest instance so other code can reach the current map manager.
        /// </summary>
        public static WorldMapManager Current;

        /// <summary>
        /// Cleared when a scene load starts, either through EnterGame or the back key, so a later
        /// Escape cannot start the main menu load again.
        /// </summary>
        bool canLoadScene = true;

        public void Awake()
        {
            Current = this;
            // Time.timeScale persists across scene loads, so these reset the game to normal speed
            // and the default physics step regardless of what the previous scene left.
            Time.timeScale = 1f;
            Time.fixedDeltaTime = 0.02f;
            // Invoke finds the method by its string name, so renaming HideLoading silently stops
            // the loading screen from hiding.
            Invoke("HideLoading", 0.5f);

            GameData.Instance.IsPause = false;
            
            // A positive test value overwrites the stored tower purchase count; zero or less
            // leaves it alone.
            if (Singleton<TestConfig>.Instance.NumberTowerCanBuy > 0)
            {
                Config.Instance.NumberTowerCanBuy = Singleton<TestConfig>.Instance.NumberTowerCanBuy;
            }
        }
        /// <summary>
        /// Guards against there being no loading screen instance.
        /// </summary>
        void HideLoading()
        {
            if (Loading.Instance != null)
            {
                Loading.Instance.HideLoading();
            }
        }
        /// <summary>
        /// Unpauses audio, since AudioListener.pause is global and stays set across scenes.
        /// </summary>
        public void Start()
        {
            UnityEngine.AudioListener.pause = false;
            // Slot 0 is read only once, and the config flag records that it has been read.
            if (!Config.Instance.IsReadedSlotData)
            {
                Data.ReadWriteData.Instance.ReadSlotData(0);
            }

            MenuBackgroundMusic.Instance.Play();
            // Check show rate popup
            if (Config.Instance.GamesCount >= Config.Instance.NextRatePopupGamesCount && !Config.Instance.Rate)
            {
                // Opens when the games played count reaches the stored threshold and the player
                // has not rated yet.
                SingletonMonoBehaviour<UIRootController>.Instance.AskRatePopupController.Open();
                GameData.Instance.IsVictory = false;
            }
            // Writing a negative spent value makes the star counter show the earned stars plus the
            // test value as remaining.
            if (Singleton<TestConfig>.Instance.starsNumber > 0)
            {
                UserDataScriptableObject.Instance.GlobalUpgradeProgress.Data.StarsSpent = -Singleton<TestConfig>.Instance.starsNumber;
            }
        }
        /// <summary>
        /// Blocks the back key's main menu scene load while the gameplay scene is loading.
        /// </summary>
        public void EnterGame()
        {
            canLoadScene = false;
            StartCoroutine(GameApplication.Instance.IELoadScene("gameplay"));
        }
        public void Update()
        {
            UpdateKeyBack();
        }

        /// <summary>
        /// Handles at most one action per Escape release. Each branch checks that a popup exists
        /// and is open before closing it, and the first match wins. An active tutorial blocks all
        /// back-key handling.
        /// </summary>
        void UpdateKeyBack()
        {
            if (Input.GetKeyUp(KeyCode.Escape))
            {
                if (TutorialUnit.HasActiveTutorial)
                {
                    return;
                }
                if (SingletonMonoBehaviour<UIRootController>.Instance.isAskRatePopupExist && SingletonMonoBehaviour<UIRootController>.Instance.AskRatePopupController.isOpen)
                {
                    SingletonMonoBehaviour<UIRootController>.Instance.AskRatePopupController.Close();
                }
                else
                if (SingletonMonoBehaviour<UIRootController>.Instance.isWikiExist && SingletonMonoBehaviour<UIRootController>.Instance.wikiPopupController.isOpen)
                {
                    SingletonMonoBehaviour<UIRootController>.Instance.wikiPopupController.Close();
                }
                else
                if (SingletonMonoBehaviour<UIRootController>.Instance.isSettingPopupExist && SingletonMonoBehaviour<UIRootController>.Instance.settingPopupController.isOpen)
                {
                    SingletonMonoBehaviour<UIRootController>.Instance.settingPopupController.Close();
                }
                else
                if (SingletonMonoBehaviour<UIRootController>.Instance.isMapLevelExist && (SingletonMonoBehaviour<UIRootController>.Instance.mapLevelPopupController.confirmOpenShopPoppupController.isOpen || SingletonMonoBehaviour<UIRootController>.Instance.mapLevelPopupController.isOpen))
                {
                    // The confirm shop popup is checked first so that it closes before the map
                    // level popup beneath it.
                    if (SingletonMonoBehaviour<UIRootController>.Instance.mapLevelPopupController.confirmOpenShopPoppupController.isOpen)
                    {
                        SingletonMonoBehaviour<UIRootController>.Instance.mapLevelPopupController.confirmOpenShopPoppupController.Close();
                    }
                    else
                    if (SingletonMonoBehaviour<UIRootController>.Instance.mapLevelPopupController.isOpen)
                    {
                        SingletonMonoBehaviour<UIRootController>.Instance.mapLevelPopupController.Close();
                    }
                }
                else if (SingletonMonoBehaviour<UIRootController>.Instance.isSettingPopupExist && SingletonMonoBehaviour<UIRootController>.Instance.settingPopupController.isOpen)
                {
                    SingletonMonoBehaviour<UIRootController>.Instance.settingPopupController.Close();
                }
                else if (SingletonMonoBehaviour<UIRootController>.Instance.isUpgradeTutPopupExist && SingletonMonoBehaviour<UIRootController>.Instance.upgradeTutorialPopupController.isOpen)
                {
                    SingletonMonoBehaviour<UIRootController>.Instance.upgradeTutorialPopupController.Close();

                }
                else if (SingletonMonoBehaviour<UIRootController>.Instance.upgradePopupController.IsOn())
                {
                    SingletonMonoBehaviour<UIRootController>.Instance.upgradePopupController.Close();
                }
                else if (SingletonMonoBehaviour<UIRootController>.Instance.MissionPanel_IsOn())
                {
                    SingletonMonoBehaviour<UIRootController>.Instance.MissionPanel_Close();
                }
                else if (SingletonMonoBehaviour<UIRootController>.Instance.isHelpExist && SingletonMonoBehaviour<UIRootController>.Instance.helpPopupController.isOpen)
                {
                    SingletonMonoBehaviour<UIRootController>.Instance.helpPopupController.Close();
                }
                else if (SingletonMonoBehaviour<UIRootController>.Instance.leaderboardSelectPopupController.IsOn())
                {
                    // Backing out of the leaderboard selection returns to the endless menu, and
                    // backing out of the endless menu returns to the main menu.
                    SingletonMonoBehaviour<UIRootController>.Instance.leaderboardSelect_TurnOff();
                    SingletonMonoBehaviour<UIRootController>.Instance.endlessMenu_TurnOn();
                }
                else if (SingletonMonoBehaviour<UIRootController>.Instance.endlessMenuController.IsOn())
                {
                    SingletonMonoBehaviour<UIRootController>.Instance.endlessMenu_TurnOff();
                    SingletonMonoBehaviour<UIRootController>.Instance.mainMenu_TurnOn();

                }
                else
                {
                    // If the main menu panel is hidden, it is shown and the map view is hidden. If
                    // it is already showing, the main menu scene is loaded instead.
                    if(!SingletonMonoBehaviour<UIRootController>.Instance.mainMenuController.IsOn())
                    {
                        SingletonMonoBehaviour<UIRootController>.Instance.mainMenu_TurnOn();
                        SingletonMonoBehaviour<UIRootController>.Instance.viewMap_TurnOff();
                        }
                    else {
                        // canLoadScene allows only one load request; later Escape presses in this
                        // scene do nothing here.
                        if (canLoadScene) {
                            GameApplication.Instance.LoadScene (GameApplication.MainMenuSceneName);
                            canLoadScene = false;
                        }
					}

                }
            }
        }

    }
}
