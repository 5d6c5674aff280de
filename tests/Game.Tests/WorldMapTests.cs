// The world map scene (issue 7's jobs): boot, mode choice, map list, map selection and difficulty, endless menu, settings, back navigation, rate.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Data;
using Middle;
using UnityEngine;
using UnityEngine.UI;
using WorldMap;
using Xunit;

namespace Game.Tests
{
    public class WorldMapTests
    {
        /// <summary>
        /// Paths for GameObject.Find, joined with child names in the tests; "(Clone)" marks a
        /// prefab made at run time, so these paths exist only while that popup or menu is open.
        /// </summary>
        const string Menu = "UIRoot/MainMenu(Clone)/", Maps = "UIRoot/ViewMap/Maps/", Popup = "UIRoot/MapLevel(Clone)/";
        const string Shop = "ApplicationEntry/Shop/", Message = "ApplicationEntry/MessagePopup/", Leaderboard = "UIRoot/LeaderboardSelect(Clone)/";

        /// <summary>A first run with slot 0 loaded; the action prepares the save before the world map loads straight away.</summary>
        static void Enter(Action save = null)
        {
            // Start loads the first scene, so slot 0 is read and the save is prepared before the
            // world map loads; the map then builds its buttons and counters from that save.
            World.Start();
            ReadWriteData.Instance.ReadSlotData(0);
            save?.Invoke();
            // The save action runs after ReadSlotData, so its changes are not replaced by the slot
            // load before the map reads them.
            Reload();
        }

        /// <summary>
        /// Loads the world map at once, then runs "wait 1" so the scene's start-up code can run
        /// before a test reads the scene.
        /// </summary>
        static void Reload()
        {
            Engine.LoadSceneNow("worldmap");
            World.Run("wait 1");
        }

        /// <summary>
        /// GameObject.Find returns only active objects, so Shown is false both when the object is
        /// missing and when it or a parent is inactive; the tests rely on this for locks, popups
        /// and views.
        /// </summary>
        static bool Shown(string path) { return GameObject.Find(path) != null; }

        /// <summary>
        /// Throws if the path is not shown, which fails the test where a label was expected.
        /// </summary>
        static string Text(string path) { return GameObject.Find(path).GetComponent<UILabel>().text; }

        /// <summary>
        /// The difficulty slider's value in the map popup; the tests compare it with 0.3, 0.67 and
        /// 0.92 for Normal, Hard and Nightmare.
        /// </summary>
        static float Slider() { return GameObject.Find(Popup + "Levels/Slider").GetComponent<UISlider>().value; }

        /// <summary>What the game prints while the commands run (Debug.Log, OpenURL, the services).</summary>
        static string Log(params string[] lines)
        {
            // Console.Out is swapped for a buffer and put back in the finally block, so a failing
            // command cannot leave later tests writing into a dead writer.
            TextWriter old = Console.Out;
            StringWriter log = new StringWriter();
            Console.SetOut(log);
            try { World.Run(lines); }
            finally { Console.SetOut(old); }
            return log.ToString();
        }

        /// <summary>The scores a leaderboard button of the popup shows, best first (the services outlive a test, as the real boards do).</summary>
        static List<int> Scores(string button)
        {
            // Clicking a board button prints one "[Leaderboard]" line; a line such as
            // "[Leaderboard] Mission1/Hard: 12,7" gives [12, 7], and an empty board gives an empty
            // list because empty entries are dropped.
            string shown = Log("click " + Leaderboard + "Scroll/" + button).Split('\n').First(l => l.StartsWith("[Leaderboard]")).Trim();
            return shown.Substring(shown.IndexOf(':') + 1).Split(',', StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToList();
        }

        [Fact]
        public void EnteringFromTheTitleBootsTheMapWithMusicAndCounters()
        {
            World.Start();
            // Gems are set before the map boots to check the counter's first value, then raised
            // below to check that the counter follows changes while shown.
            Config.Instance.NumberDiamond = 25;
            ReadWriteData.Instance.ReadSlotData(0);
            // Stars 3 and 2 on the first two maps make the "5/5" the star counter must show.
            UserData.Instance.SetMapStatus(0, 3);
            UserData.Instance.SetMapStatus(1, 2);

            // The first wait lets the title scene start; the click leaves it, and the second wait
            // covers loading the world map.
            World.Run("wait 1", "click Canvas/StartScreen/Start", "wait 2");

            Assert.Equal("worldmap", Engine.CurrentScene);
            Assert.True(Config.Instance.IsReadedSlotData);
            Assert.True(MenuBackgroundMusic.Instance.music.isPlaying);
            Assert.True(Shown(Menu + "Campaign") && Shown("UIRoot/Backgrounds/SpaceMainMenu"));
            // The rate prompt stays hidden on a first run because the games count has not reached
            // the prompt threshold.
            Assert.False(Shown("UIRoot/AskRatePopup(Clone)"));
            Assert.Equal("5/5", Text("UIRoot/StarCount"));
            Assert.Equal("25", Text("UIRoot/GemCount/Text"));
            Config.Instance.NumberDiamond += 5;
            Assert.Equal("30", Text("UIRoot/GemCount/Text"));
        }

        [Fact]
        public void CampaignAndEndlessShowTheirViewAndSetTheMode()
        {
            Enter();
            World.Run("click " + Menu + "Campaign");
            Assert.True(Shown(Maps + "Theme0/Map (1)") && Shown("UIRoot/Backgrounds/SpaceWorldMap"));
            Assert.False(Shown(Menu + "Campaign"));
            Assert.Equal(GameMode.CampaignMode, ModeManager.Instance.gameMode);

            // Back from the map view returns to the main menu, so the Endless button is reachable
            // in the same scene.
            World.Run("click UIRoot/ViewMap/Back", "click " + Menu + "Endless");
            Assert.True(Shown("UIRoot/EndlessMenu(Clone)/Endless1") && Shown("UIRoot/Backgrounds/SpaceEndless"));
            Assert.False(Shown("UIRoot/ViewMap") || Shown("UIRoot/Backgrounds/SpaceMainMenu"));
            Assert.Equal(GameMode.EndlessMode, ModeManager.Instance.gameMode);

            // Back from a battle the map view opens at once.
            ReadWriteData.Instance.WriteDataBackToWMap();
            // After WriteDataBackToWMap the map view opens without the main menu, as after a
            // battle.
            Reload();
            Assert.True(Shown(Maps + "Theme0/Map (1)"));
            Assert.False(Shown(Menu + "Campaign"));
        }

        [Fact]
        public void MapButtonsFollowTheLockRuleAndThemesOpenOnlyWhenBought()
        {
            Enter(() =>
            {
                // Map ids are 0-based while button names are 1-based: id 0 is "Map (1)" and id 3
                // is "Map (4)".
                UserData.Instance.SetMapStatus(0, 3);
                UserData.Instance.SetMapStatus(3, MapStatus.ZeroStar);
            });
            World.Run("click " + Menu + "Campaign");
            string map1 = Maps + "Theme0/Map (1)/";
            Assert.True(Shown(map1 + "Box/Star3"));
            Assert.False(Shown(map1 + "Box/Star4") || Shown(map1 + "Lock"));
            Assert.True(Shown(Maps + "Theme0/Map (2)/Box"));   // the previous map has stars
            Assert.False(Shown(Maps + "Theme0/Map (2)/Box/Star1"));
            Assert.True(Shown(Maps + "Theme0/Map (3)/Lock"));
            // Map (4) has a ZeroStar status in the save but stays locked because its id 3 exceeds
            // the last map played plus one.
            Assert.True(Shown(Maps + "Theme0/Map (4)/Lock"));  // open in the save, but past the last map played + 1

            // With last played id 3, ids up to 4 may open, so Map (4) and Map (5) show their boxes
            // while Map (6) stays locked.
            UserData.Instance.lastMapIdPlayed = 3;
            Reload();
            World.Run("click " + Menu + "Campaign");
            Assert.True(Shown(Maps + "Theme0/Map (4)/Box") && Shown(Maps + "Theme0/Map (5)/Box"));
            // Map (3), id 2, has no status in the save, so raising the last map played does not
            // open it.
            Assert.True(Shown(Maps + "Theme0/Map (3)/Lock"));  // still locked in the save
            Assert.True(Shown(Maps + "Theme0/Map (6)/Lock"));

            // A theme is bought in the shop its Unlock button opens: too few gems change nothing; once bought, its maps
            // show with their locks as soon as the shop closes.
            Assert.True(Shown(Maps + "Theme1/Locked/Unlock"));
            Assert.False(Shown(Maps + "Theme1/Map (11)"));
            // 399 gems are too few for the theme, so the first purchase and its confirmation
            // change nothing and the theme stays locked.
            Config.Instance.NumberDiamond = 399;
            const string buy = "click " + Shop + "Pages/Map/MapTheme1/Buy";
            World.Run("click " + Maps + "Theme1/Locked/Unlock", buy, "click " + Message + "Yes", "click " + Message + "No", "click " + Shop + "Close");
            Assert.True(Shown(Maps + "Theme1/Locked"));
            // The free gems raise the balance enough for the second purchase; 49 gems remain after
            // it.
            World.Run("click " + Maps + "Theme1/Locked/Unlock", "click " + Shop + "Tabs/Gem", "click " + Shop + "Pages/Gem/FreeGems", "click " + Message + "Ok",
                "click " + Shop + "Tabs/Map", buy, "click " + Message + "Yes", "click " + Shop + "Close");
            Assert.Equal(49, Config.Instance.NumberDiamond);
            // Buying opens the theme but not its maps: Map (11) shows, still locked.
            Assert.True(Shown(Maps + "Theme1/Open") && Shown(Maps + "Theme1/Map (11)/Lock"));
            Assert.False(Shown(Maps + "Theme1/Locked"));
            Assert.True(Shown(Maps + "Theme2/Locked"));
        }

        [Fact]
        public void AThemeBoughtInTheTitleMakesNoMapViewThereAndOpensOnTheMap()
        {
            World.Start();
            Config.Instance.NumberDiamond = 400;
            // The daily bonus Double button leads to the shop in the title scene; the theme is
            // bought there, and the shop is opened and closed again, with no world map loaded.
            const string open = "click DailyBonus/Panel/Double", map = "click " + Shop + "Tabs/Map", close = "click " + Shop + "Close";
            string errors = World.Errors(() => World.Run(open, map, "click " + Shop + "Pages/Map/MapTheme1/Buy", "click " + Message + "Yes", close, "wait 1",
                open, map, close, "wait 1"));
            // No errors may be logged, and no UIRootController may be created in the title scene,
            // though the purchase would refresh the map view if one existed.
            Assert.Equal("", errors);
            Assert.Null(UnityEngine.Object.FindObjectOfType<UIRootController>());
            World.Run("click Canvas/StartScreen/Start", "wait 2", "click " + Menu + "Campaign");
            Assert.True(Shown(Maps + "Theme1/Open") && Shown(Maps + "Theme1/Map (11)"));
        }

        [Fact]
        public void TheSecondAreasMapsOpenOnlyWithTheStarsTheyRequire()
        {
            Enter(() =>
            {
                UserData.Instance.SetMapThemeLockStatus(1);
                // One star on each of the ten theme 0 maps gives 10 stars, too few for Map (11):
                // neither click selects it or opens its popup.
                for (int map = 0; map < 10; map++) UserData.Instance.SetMapStatus(map, 1);
            });
            const string map11 = "click " + Maps + "Theme1/Map (11)";
            World.Run("click " + Menu + "Campaign", map11, "wait 1", map11, "wait 1");
            Assert.Equal("10/10", Text("UIRoot/StarCount"));
            Assert.False(Shown(Maps + "Theme1/Map (11)/Anchor/SelectedMap") || Shown(Popup + "Name"));

            // Two stars on each map give 20, enough for Map (11), so the second click opens its
            // popup.
            for (int map = 0; map < 10; map++) UserData.Instance.SetMapStatus(map, 2);
            Reload();
            World.Run("click " + Menu + "Campaign", map11, "wait 1", map11, "wait 1");
            Assert.Equal("20/20", Text("UIRoot/StarCount"));
            Assert.Equal("Ice Field", Text(Popup + "Name"));
        }

        [Fact]
        public void SelectingAMapOpensItsPopupAndTheDifficultyIsKeptPerSlot()
        {
            Enter(() => UserData.Instance.SetMapStatus(0, 3));
            // Map (3) is locked, so the click shows a warning; the clicked map's id 2 is still
            // stored as the current map.
            World.Run("click " + Menu + "Campaign", "click " + Maps + "Theme0/Map (3)");
            Assert.True(Shown("UIRoot/ViewMap/Warning"));
            Assert.Equal(2, UserData.Instance.currentMapPlay);

            // The first click on an open map only marks it as selected; a second click on the same
            // map opens the popup after a wait.
            World.Run("click " + Maps + "Theme0/Map (2)");
            Assert.False(Shown("UIRoot/ViewMap/Warning"));
            Assert.True(Shown(Maps + "Theme0/Map (2)/Anchor/SelectedMap"));
            World.Run("wait 1");
            Assert.False(Shown(Popup + "Name"));
            World.Run("click " + Maps + "Theme0/Map (2)", "wait 1");
            Assert.Equal("Red Dunes", Text(Popup + "Name"));
            Assert.Equal("mini_map_1", GameObject.Find(Popup + "MiniMap").GetComponent<UISprite>().spriteName);
            Assert.Equal(0.3f, Slider());

            // Hard is difficulty 1, stored under slot 0's key, and the slider moves to 0.67.
            World.Run("click " + Popup + "Levels/Hard");
            Assert.Equal(0.67f, Slider());
            Assert.Equal(1, PlayerPrefs.GetInt("0KEY_BATTLE_LEVEL"));
            MapLevelPopupController first = MapLevelPopupController.Instance;
            World.Run("click " + Popup + "Close", "wait 1");
            // Closing destroys the popup: a destroyed Unity object compares equal to null, so
            // Assert.True is used instead of Assert.Null.
            Assert.True(first == null);

            World.Run("click " + Maps + "Theme0/Map (2)", "wait 1");
            // Reopening makes a new popup instance, which reads Hard back from the saved setting.
            Assert.NotSame(first, MapLevelPopupController.Instance);
            Assert.Equal(BattleLevel.Hard, MapLevelPopupController.Instance.battleLevel);
            Assert.Equal(0.67f, Slider());

            // Slot 1 has no stored difficulty, so the popup falls back to Normal.
            UserData.Instance.SlotIdSelecting = 1;
            World.Run("click " + Popup + "Close", "click " + Maps + "Theme0/Map (2)", "wait 1");
            Assert.Equal(BattleLevel.Normal, MapLevelPopupController.Instance.battleLevel);
        }

        [Fact]
        public void DraggingTheSliderSnapsToTheNearestLevelAndSelectsIt()
        {
            Enter();
            World.Run("click " + Menu + "Campaign", "click " + Maps + "Theme0/Map (1)", "wait 1");
            // The drag leaves the slider at 0.63 while pressed; on release it snaps to the nearest
            // level, 0.67 (0.04 away, against 0.33 from 0.3), and selects Hard.
            Assert.Contains("[UISlider value=0.63]", World.Run("press " + Popup + "Levels/Slider", "move 100 0", "show " + Popup + "Levels/Slider", "release"));
            Assert.Equal(0.67f, Slider());
            Assert.Equal(BattleLevel.Hard, MapLevelPopupController.Instance.battleLevel);
            // A drag far past the end snaps to 0.92, Nightmare, stored as 2.
            World.Run("press " + Popup + "Levels/Slider", "move 500 0", "release");
            Assert.Equal(0.92f, Slider());
            Assert.Equal(2, PlayerPrefs.GetInt("0KEY_BATTLE_LEVEL"));
        }

        [Fact]
        public void EndlessMapsOpenWithTheirCampaignMapAndTheLeaderboardsShowTheScoresPosted()
        {
            Enter();
            World.Run("click " + Menu + "Endless");
            Assert.True(Shown("UIRoot/EndlessMenu(Clone)/Endless1/Lock"));
            Assert.False(Shown("UIRoot/EndlessMenu(Clone)/Endless1/Start"));

            // One star on id 9, Map (10), opens Endless1 and its sprite; Endless2 stays locked.
            UserData.Instance.SetMapStatus(9, 1);
            Reload();
            World.Run("click " + Menu + "Endless");
            Assert.Equal("endless_1", GameObject.Find("UIRoot/EndlessMenu(Clone)/Endless1").GetComponent<UISprite>().spriteName);
            Assert.True(Shown("UIRoot/EndlessMenu(Clone)/Endless2/Lock"));
            World.Run("click UIRoot/EndlessMenu(Clone)/Endless1/Start");
            // Endless1's Start opens the map popup for its campaign map.
            Assert.Equal("Crater", Text(Popup + "Name"));
            World.Run("click " + Popup + "Close", "click UIRoot/EndlessMenu(Clone)/Leaderboard");
            Assert.Equal("ENDLESS MISSION 1", Text(Leaderboard + "MissionName"));
            Assert.False(Shown("UIRoot/EndlessMenu(Clone)"));
            string[] boards = { "Mission1/Hard", "Mission1/Nightmare", "Mission2/Nightmare" };
            // Scores are read before the battle; the boards persist between tests, so only changes
            // relative to these lists are checked.
            List<int>[] before = boards.Select(Scores).ToArray();
            World.Run("click " + Leaderboard + "Close");
            Assert.True(Shown("UIRoot/EndlessMenu(Clone)/Endless1"));

            // A battle on Nightmare lost by letting the waves through: its result goes to that mission's and level's board alone.
            EndlessTests.FromTheEndlessMenu(1, "Nightmare");
            // The loop drives the battle until it is lost and the endless result popup appears;
            // its wave count is the score posted.
            for (int i = 0; i < 10; i++) World.Run(BattleTests.Button(0), "wait 5");
            World.Run("wait 5");
            int waves = int.Parse(GameObject.Find("Canvas/Popups/EndlessResultPopup(Clone)/Waves").GetComponent<Text>().text);
            World.Run("click Canvas/Popups/EndlessResultPopup(Clone)/Continue", "wait 2", "click " + Menu + "Endless", "click UIRoot/EndlessMenu(Clone)/Leaderboard");
            // Only Mission1 Nightmare gains the new score, sorted best first among the old ones;
            // the other two boards are unchanged.
            Assert.Equal(before[1].Append(waves).OrderByDescending(s => s), Scores(boards[1]));
            Assert.Equal(before[0], Scores(boards[0]));
            Assert.Equal(before[2], Scores(boards[2]));
            World.Run("click " + Leaderboard + "Close", "click UIRoot/EndlessMenu(Clone)/Back");
            Assert.True(Shown(Menu + "Endless"));
        }

        [Fact]
        public void SettingsButtonsToggleAndKeepTheSettingsAndHelpOpens()
        {
            Enter();
            // Music and Vibrate are turned off while Sound is left on, to check that each button
            // toggles only its own setting.
            World.Run("click UIRoot/Settings", "click UIRoot/SettingPopup(Clone)/Music", "click UIRoot/SettingPopup(Clone)/Vibrate");
            Assert.False(Config.Instance.Music || Config.Instance.Vibration);
            Assert.Equal(0f, MenuBackgroundMusic.Instance.music.volume);
            Assert.True(Config.Instance.Sound);
            Assert.Equal("button_music_off", GameObject.Find("UIRoot/SettingPopup(Clone)/Music").GetComponent<UISprite>().spriteName);
            Assert.Equal(new Color(238f / 255, 99f / 255, 96f / 255), GameObject.Find("UIRoot/SettingPopup(Clone)/Music/Label").GetComponent<UILabel>().color);
            // Clicking the popup's own root closes it.
            World.Run("click UIRoot/SettingPopup(Clone)");
            Assert.False(Shown("UIRoot/SettingPopup(Clone)"));

            // Restart quits, which writes PlayerPrefs, and starts again on the same data folder,
            // so the toggled settings must be read back from storage.
            World.Restart();
            Reload();
            World.Run("click UIRoot/Settings");
            Assert.Equal("button_music_off", GameObject.Find("UIRoot/SettingPopup(Clone)/Music").GetComponent<UISprite>().spriteName);
            Assert.Equal("button_sound", GameObject.Find("UIRoot/SettingPopup(Clone)/Sound").GetComponent<UISprite>().spriteName);
            // Music is turned back on and its volume returns to 1; Help opens its popup and closes
            // the settings popup.
            World.Run("click UIRoot/SettingPopup(Clone)/Music", "click UIRoot/SettingPopup(Clone)/Help");
            Assert.True(Config.Instance.Music);
            Assert.Equal(1f, MenuBackgroundMusic.Instance.music.volume);
            Assert.True(Shown("UIRoot/HelpPopup(Clone)/Text"));
            Assert.False(Shown("UIRoot/SettingPopup(Clone)"));
        }

        [Fact]
        public void EscapeClosesThePopupsInTheirOrderThenLeavesForTheTitle()
        {
            Enter(() =>
            {
                // A games count of 3 makes the rate prompt show on entry, so it joins the popups
                // that Escape must close.
                PlayerPrefs.SetInt("GamesCount", 3);
                PlayerPrefs.SetInt("TutorialSelectTowersPassed", 1);   // a shown tutorial holds the back key
            });
            World.Run("click " + Menu + "Campaign", "click " + Maps + "Theme0/Map (1)", "wait 1", "click UIRoot/Missions", "click UIRoot/Settings");
            Assert.True(Shown("UIRoot/AskRatePopup(Clone)") && Shown(Popup + "Name") && Shown("UIRoot/Missions(Clone)"));

            // Each Escape closes only the topmost layer: rate prompt, settings, map popup,
            // missions, map view, then main menu.
            World.Run("key Escape");
            Assert.False(Shown("UIRoot/AskRatePopup(Clone)"));
            Assert.True(Shown("UIRoot/SettingPopup(Clone)"));
            World.Run("key Escape");
            Assert.False(Shown("UIRoot/SettingPopup(Clone)"));
            Assert.True(Shown(Popup + "Name"));
            World.Run("key Escape");
            Assert.False(Shown(Popup + "Name"));
            Assert.True(Shown("UIRoot/Missions(Clone)"));
            World.Run("key Escape");
            Assert.False(Shown("UIRoot/Missions(Clone)"));
            Assert.True(Shown("UIRoot/ViewMap"));
            World.Run("key Escape");
            Assert.True(Shown(Menu + "Campaign"));
            Assert.False(Shown("UIRoot/ViewMap"));

            // Escape in the leaderboard returns to the endless menu, the next to the main menu,
            // and the last one loads the title scene.
            World.Run("click " + Menu + "Endless", "click UIRoot/EndlessMenu(Clone)/Leaderboard", "key Escape");
            Assert.True(Shown("UIRoot/EndlessMenu(Clone)"));
            World.Run("key Escape");
            Assert.True(Shown(Menu + "Campaign"));
            World.Run("key Escape", "wait 1");
            Assert.Equal("mainmenu", Engine.CurrentScene);
        }

        [Fact]
        public void TheRatePromptComesBackAfterMoreGamesUntilRatedAndTheLinksOpen()
        {
            World.Start();
            PlayerPrefs.SetInt("GamesCount", 3);
            Reload();
            Assert.True(Config.Instance.IsReadedSlotData);
            // Later postpones the prompt by three games: from a count of 3 to 6.
            World.Run("click UIRoot/AskRatePopup(Clone)/Later");
            Assert.False(Shown("UIRoot/AskRatePopup(Clone)"));
            Assert.Equal(6, Config.Instance.NextRatePopupGamesCount);
            Reload();
            Assert.False(Shown("UIRoot/AskRatePopup(Clone)"));

            Config.Instance.GamesCount = 6;
            Reload();
            // Rating opens the store page and sets the Rate flag, after which the prompt does not
            // return even at 20 games.
            Assert.Contains("OpenURL market://details?id=com.pelvetro.invasion.towerdefense", Log("click UIRoot/AskRatePopup(Clone)/Rate"));
            Assert.True(Config.Instance.Rate);
            Config.Instance.GamesCount = 20;
            Reload();
            Assert.False(Shown("UIRoot/AskRatePopup(Clone)"));

            // The menu's Rate button opens a different store page than the prompt.
            Assert.Contains("OpenURL market://details?id=com.pelvetro.zone.towerdefense.td", Log("click " + Menu + "Rate"));
            // The social button first opens the app link and, after a wait, the web link as a
            // fallback.
            string facebook = Log("click " + Menu + "Facebook", "wait 1");
            Assert.Contains("OpenURL fb://page/100000000000000", facebook);
            Assert.Contains("OpenURL http://facebook.com/100000000000000", facebook);
            World.Run("click " + Menu + "Facebook");
            // Losing focus means the app link opened, so the web fallback is not opened after the
            // wait.
            Engine.Broadcast("OnApplicationFocus", false);
            Assert.DoesNotContain("http://facebook.com", Log("wait 1"));
        }
    }
}
