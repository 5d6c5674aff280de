// The title scene: boot, start on a slot behind the loading screen, the slot list, music, quit, credits, developer settings (issue 4's jobs).
using System;
using System.IO;
using Data;
using Middle;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Runs the title scene through World's scripted waits, clicks, keys and "show" text dumps, and
    /// checks boot settings, starting on a save slot behind the loading trapdoors, the slot list
    /// and its delete confirmation, the music button, the quit prompts, the credits and the
    /// developer settings panel. A "show" dump is matched with Contains, and an object that is
    /// missing or inactive dumps as "no active object". World.Restart is used to prove that a
    /// setting was stored in PlayerPrefs or in the save. Get is a component lookup by path; Music
    /// returns the AudioSource of the one MenuBackgroundMusic, which is also used to check that the
    /// same source survives scene changes.
    /// </summary>
    public class MainMenuTests
    {
        static T Get<T>(string path) where T : Component { return GameObject.Find(path).GetComponent<T>(); }
        static AudioSource Music() { return UnityEngine.Object.FindObjectOfType<MenuBackgroundMusic>().music; }

        [Fact]
        public void TheTitleShowsPlaysTheMenuMusicAsSetAndReadsSlotZero()
        {
            World.Start();
            string shown = World.Run("wait 1", "show Canvas");
            Assert.Contains("Title  [Text text=TOWER DEFENSE]", shown);
            Assert.Contains("On  [Image sprite=button_music", shown);
            // At boot the menu music plays at full volume, slot 0 is read and selected, the frame
            // rate is 60 and backtowmap is written as 0; the default of -1 tells a missing key
            // apart.
            Assert.True(Music().isPlaying);
            Assert.Equal(1f, Music().volume);
            Assert.True(Config.Instance.IsReadedSlotData);
            Assert.Equal(0, UserData.Instance.SlotIdSelecting);
            Assert.Equal(60, Application.targetFrameRate);
            Assert.Equal(0, PlayerPrefs.GetInt("backtowmap", -1));

            // With music off the source still plays after a restart, only at volume 0.
            Config.Instance.Music = false;
            World.Restart();
            World.Run("wait 1");
            Assert.True(Music().isPlaying);
            Assert.Equal(0f, Music().volume);
        }

        [Fact]
        public void StartLoadsSlotZeroAndTheWorldMapBehindTheTrapdoorsWhichAreKept()
        {
            World.Start();
            World.Run("wait 1");
            Loading loading = Loading.Instance;
            // A paused time scale is set back to 1 by the Start click.
            Time.timeScale = 0;
            World.Run("click Canvas/StartScreen/Start");
            Assert.Equal(1f, Time.timeScale);
            Assert.False(Get<MainMenu.StartButtonController>("Canvas/StartScreen/Start").text.enabled);
            // After 0.3s the scene is still the menu while the top trapdoor is active and has
            // moved below its start height of 720.
            World.Run("wait 0.3");
            Assert.Equal("mainmenu", World.Run("scene").Trim());
            Assert.True(loading.trapdoorTop.gameObject.activeSelf);
            Assert.True(loading.trapdoorTop.transform.localPosition.y < 720);

            // After another 0.3s the world map is loaded with the same Loading instance, so it
            // outlives the scene change.
            World.Run("wait 0.3");
            Assert.Equal("worldmap", World.Run("scene").Trim());
            Assert.Same(loading, Loading.Instance);
            Assert.Equal(0, UserData.Instance.SlotIdSelecting);
            World.Run("wait 1");
            // A second later the top trapdoor is hidden and the bottom one sits at its open
            // position.
            Assert.False(loading.trapdoorTop.gameObject.activeSelf);
            Assert.Equal(loading.trapdoorBotOpenPos, loading.trapdoorBot.transform.localPosition);

            AudioSource music = Music();
            // Going back to the menu neither makes a second Loading nor a second music source, and
            // the music keeps playing.
            GameApplication.Instance.LoadScene(GameApplication.MainMenuSceneName);
            World.Run("wait 1");
            Assert.Single(UnityEngine.Object.FindObjectsOfType<Loading>());
            Assert.Same(loading, Loading.Instance);
            Assert.Same(music, Music());
            Assert.True(music.isPlaying);
        }

        [Fact]
        public void ChoosingASlotMarksItUsedAndPlaysIt()
        {
            World.Start();
            World.Run("wait 1", "click Canvas/StartScreen/LoadGame", "wait 1");
            // An unused slot says it is empty; choosing it loads the world map and marks
            // IS_USED_SLOT0 as 1.
            Assert.Contains("Top  [Text text=This slot is empty]", World.Run("show Canvas/SlotGroup/Slot"));
            World.Run("click Canvas/SlotGroup/Slot/Normal/Choose", "wait 1");
            Assert.Equal("worldmap", World.Run("scene").Trim());
            Assert.Equal(1, PlayerPrefs.GetInt("IS_USED_SLOT0"));
            Assert.Equal(0, UserData.Instance.SlotIdSelecting);
        }

        [Fact]
        public void ASlotShowsItsStarsAndIsResetOnlyWhenTheDeleteIsConfirmed()
        {
            World.Start();
            // Slot 0 is marked used and map 0 gets three stars before the restart, so the slot
            // list reads that data.
            PlayerPrefs.SetInt("IS_USED_SLOT0", 1);
            ReadWriteData.Instance.ReadSlotData(0);
            UserData.Instance.SetMapStatus(0, 3);
            World.Restart();
            string shown = World.Run("wait 1", "click Canvas/StartScreen/LoadGame", "wait 1", "show Canvas/SlotGroup");
            Assert.Contains("Name  [Text text=Slot 1]", shown);
            Assert.Contains("Top  [Text text=Load your game]", shown);
            // The three stars of map 0 show as 3 out of 100.
            Assert.Contains("Count  [Text text=3/100]", shown);
            Assert.Contains("Name  [Text text=Slot 3]", shown);
            Transform slot = GameObject.Find("Canvas/SlotGroup/Slot").transform;
            Assert.Equal(Vector3.one, slot.localScale);

            // Delete replaces the slot's normal view with the confirmation.
            shown = World.Run("click Canvas/SlotGroup/Slot/Delete", "show Canvas/SlotGroup/Slot");
            Assert.Contains("Delete this slot?", shown);
            Assert.DoesNotContain("Normal", shown);
            // No restores the view, and the saved three stars are still there.
            World.Run("click Canvas/SlotGroup/Slot/Confirm/No");
            Assert.Contains("Load your game", World.Run("show Canvas/SlotGroup/Slot"));
            Assert.Equal(MapStatus.ThreeStar, ReadWriteData.Instance.ReadSlotData(0).mapStatus[0]);

            // Yes empties the slot and clears its used flag; after a restart, reading slot 0 gives
            // no stars.
            World.Run("click Canvas/SlotGroup/Slot/Delete", "click Canvas/SlotGroup/Slot/Confirm/Yes");
            Assert.Contains("This slot is empty", World.Run("show Canvas/SlotGroup/Slot"));
            Assert.Equal(0, PlayerPrefs.GetInt("IS_USED_SLOT0"));
            World.Restart();
            ReadWriteData.Instance.ReadSlotData(0);
            Assert.Equal(0, UserData.Instance.StarCount);
        }

        [Fact]
        public void TheMusicButtonFlipsAndStoresTheSettingAndTheMusicFollows()
        {
            World.Start();
            // Turning music off swaps the button sprite and sets the volume to 0, but the source
            // keeps playing.
            string shown = World.Run("wait 1", "click Canvas/Music", "show Canvas/Music");
            Assert.Contains("Off  [Image sprite=button_music_off", shown);
            Assert.DoesNotContain("On  [", shown);
            Assert.Equal(0f, Music().volume);
            Assert.True(Music().isPlaying);

            World.Restart();
            // The off state is read back after a restart; a second click gives full volume and
            // turns Config.Music back on.
            Assert.Contains("Off  [", World.Run("wait 1", "show Canvas/Music"));
            World.Run("click Canvas/Music");
            Assert.Equal(1f, Music().volume);
            Assert.True(Config.Instance.Music);
        }

        [Fact]
        public void QuitAsksFirstEscapeTogglesNoAndTheBackgroundCloseYesQuits()
        {
            World.Start();
            // Escape opens the quit popup and a second Escape closes it; the No button closes it
            // as well.
            World.Run("wait 1", "key Escape");
            Assert.Contains("Do you want to quit", World.Run("show Canvas/QuitGamePopup(Clone)"));
            Assert.Contains("no active object", World.Run("key Escape", "show Canvas/QuitGamePopup(Clone)"));
            Assert.Contains("no active object", World.Run("key Escape", "click Canvas/QuitGamePopup(Clone)/No", "show Canvas/QuitGamePopup(Clone)"));

            // The Quit button opens the quit panel, and both a click on its background and No
            // close it without quitting.
            Assert.Contains("no active object", World.Run("click Canvas/StartScreen/Quit", "click Canvas/QuitPanel", "show Canvas/QuitPanel"));
            Assert.Contains("no active object", World.Run("click Canvas/StartScreen/Quit", "click Canvas/QuitPanel/No", "show Canvas/QuitPanel"));
            Assert.False(Application.isQuitting);

            // Only Yes in the quit popup sets Application.isQuitting.
            World.Run("key Escape", "click Canvas/QuitGamePopup(Clone)/Yes");
            Assert.True(Application.isQuitting);
        }

        [Fact]
        public void CreditsStartScreenAndFanPage()
        {
            World.Start();
            World.Run("wait 1", "click Canvas/StartScreen/Credits");
            Assert.Contains("Thanks for playing", World.Run("show Canvas/Credit"));
            Assert.NotNull(GameObject.Find("Canvas/CreditBG"));
            Assert.Contains("no active object", World.Run("click Canvas/Credit/Close", "show Canvas/CreditBG"));

            // Load Game hides the start screen; Back brings it back and hides the slot list.
            Assert.Contains("no active object", World.Run("click Canvas/StartScreen/LoadGame", "wait 1", "show Canvas/StartScreen"));
            Assert.Equal(Vector3.one, GameObject.Find("Canvas/SlotGroup/Back").transform.localScale);
            Assert.Contains("TOWER DEFENSE", World.Run("click Canvas/SlotGroup/Back", "show Canvas/StartScreen"));
            Assert.Contains("no active object", World.Run("show Canvas/SlotGroup"));

            // Opening a link is written to the console, so standard output is redirected to catch
            // it and restored in finally even if the click throws.
            TextWriter old = Console.Out;
            StringWriter log = new StringWriter();
            Console.SetOut(log);
            try { World.Run("click Canvas/StartScreen/FanPage"); }
            finally { Console.SetOut(old); }
            Assert.Contains("OpenURL https://www.facebook.com/", log.ToString());
        }

        [Fact]
        public void TheDeveloperPanelStoresItsSettingsAndCopiesThemIntoTestConfig()
        {
            World.Start();
            // Before the panel is used, TestConfig starts with 6 towers to buy and autowaving on.
            Assert.Equal(6, TestConfig.Instance.NumberTowerCanBuy);
            Assert.True(TestConfig.Instance.Autowaving);
            // The UnlockUlti2 toggle is saved at once for id 14.
            World.Run("wait 1", "click Canvas/StartScreen/Test", "click Canvas/TestPanel/DisableAutowaving", "click Canvas/TestPanel/UnlockUlti2");
            Assert.True(ReadWriteData.Instance.ReadDataUnlockUlti2(14));
            // The typed 4.7 is stored as 4, so the fraction is dropped rather than rounded up;
            // Close hides the panel and copies the values into TestConfig.
            World.Run("set Canvas/TestPanel/NumberTowerCanBuy 4.7", "set Canvas/TestPanel/Star 12", "click Canvas/TestPanel/Close");
            Assert.Null(GameObject.Find("Canvas/TestPanel"));
            Assert.Equal(4, TestConfig.Instance.NumberTowerCanBuy);
            Assert.Equal(12, TestConfig.Instance.starsNumber);
            Assert.False(TestConfig.Instance.Autowaving);

            World.Restart();
            Assert.Equal(4, TestConfig.Instance.NumberTowerCanBuy);
            Assert.Equal(12, TestConfig.Instance.starsNumber);
            string shown = World.Run("wait 1", "click Canvas/StartScreen/Test", "show Canvas/TestPanel");
            // After a restart both toggles read back as on.
            Assert.Contains("DisableAutowaving  [Toggle isOn=True", shown);
            Assert.Contains("UnlockUlti2  [Toggle isOn=True", shown);

            // An empty gem field makes Close throw a FormatException: the panel stays open and the
            // typed 2 is not stored, so PlayerPrefs still holds 4.
            World.Run("set Canvas/TestPanel/Gem", "set Canvas/TestPanel/NumberTowerCanBuy 2");
            Assert.Contains("FormatException", World.Errors(() => World.Run("click Canvas/TestPanel/Close")));
            Assert.NotNull(GameObject.Find("Canvas/TestPanel"));
            Assert.Equal(4, PlayerPrefs.GetInt("TESTnumberTowerCanBuy"));
        }

        [Fact]
        public void TheDeveloperPanelsGemsReachTheWorldMapAndABattleShowsNoTestButtonsWithUiTestOff()
        {
            World.Start();
            // Gems set in the developer panel show on the world map's gem counter after Start.
            World.Run("wait 1", "click Canvas/StartScreen/Test", "set Canvas/TestPanel/Gem 500", "click Canvas/TestPanel/Close", "click Canvas/StartScreen/Start", "wait 2");
            Assert.Contains("Text  [UILabel text=500]", World.Run("show UIRoot/GemCount"));
            // After BattleTests.Battle with start false, no UITest canvas is active.
            BattleTests.Battle(1, start: false);
            Assert.Contains("no active object", World.Run("show Canvas/UITest"));
        }
    }
}
