// The world map loadout (issue 8): towers and their slots, the special weapon, the locks and the shop, the start of a
// battle, the world-map tutorials and the debug unlock buttons.
using System;
using System.Linq;
using Data;
using Gameplay;
using Middle;
using UnityEngine;
using WorldMap;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Drives the world map's level popup through scripted clicks and checks the loadout it builds:
    /// which tower ids fill the eight slots, the special weapon, the locks and the shop prompt, the
    /// Start button and what it hands to the battle, the map and tower tutorials, and the debug
    /// unlock. Each test begins with Open, which starts the world, reads save slot 0, lets an
    /// optional action change that data before the worldmap scene loads, enters the campaign and
    /// opens a map's popup through Reopen. Reopen is also the way back into the popup after Close
    /// or a restart. The selection is read through Chosen, the tower id per slot with -1 for an
    /// empty slot, and through GameData and the PlayerPrefs keys the popup writes.
    /// </summary>
    public class LoadoutTests
    {
        /// <summary>
        /// Every popup path is Popup plus a child name, so Towers, Weapons and Special are built on
        /// the popup's clone path, and Message points at the yes/no popup that the locked items
        /// open.
        /// </summary>
        const string Maps = "UIRoot/ViewMap/Maps/Theme0/", Popup = "UIRoot/MapLevel(Clone)/", Towers = Popup + "Loadout/Towers/",
            Weapons = Popup + "Loadout/Weapons/", Special = Popup + "Loadout/Special/", Message = "ApplicationEntry/MessagePopup/";

        /// <summary>A first run on slot 0 (prepared by the action) that goes to the map view and opens the map's popup.</summary>
        static void Open(int map = 1, Action save = null)
        {
            World.Start();
            ReadWriteData.Instance.ReadSlotData(0);
            // The action runs after slot 0 is read and before the scene loads, so any save change
            // it makes is already there when the world map builds its views.
            save?.Invoke();
            Engine.LoadSceneNow("worldmap");
            World.Run("wait 1", "click UIRoot/MainMenu(Clone)/Campaign");
            Reopen(map);
        }

        static void Reopen(int map = 1)
        {
            // The map button is clicked twice with a one-second wait after each click; every test
            // gets the popup only through this, and expects it to be shown after the second wait.
            World.Run("click " + Maps + "Map (" + map + ")", "wait 1", "click " + Maps + "Map (" + map + ")", "wait 1");
        }

        static bool Shown(string path) { return GameObject.Find(path) != null; }

        static string Text(string path) { return GameObject.Find(path).GetComponent<UILabel>().text; }

        /// <summary>
        /// The list holds one entry per slot, eight in all, with -1 for an empty slot; most checks
        /// compare only the first two or three entries through Take.
        /// </summary>
        static int[] Chosen() { return MapLevelGroupManager.Instance.towerSlectedGroupController.towersIdSelected.ToArray(); }

        /// <summary>
        /// Start is an NGUI button, and its isEnabled flag is what carries the rule that a battle
        /// needs both a tower and a weapon.
        /// </summary>
        static bool StartEnabled() { return GameObject.Find(Popup + "Start").GetComponent<UIButton>().isEnabled; }

        [Fact]
        public void ChosenTowersFillTheFirstFreeOpenSlotShowTheirInfoAndGoBack()
        {
            Open();
            // The limit changes after the popup is already open, so it is closed and reopened to
            // rebuild the slot locks: with 2, Slot1 and Slot2 are open and Slot3 is locked.
            Config.Instance.NumberTowerCanBuy = 2;
            World.Run("click UIRoot/MapLevel(Clone)/Close", "wait 1");
            Reopen();
            Assert.True(Shown(Popup + "Loadout/Slots/Slot3/Lock"));
            Assert.False(Shown(Popup + "Loadout/Slots/Slot2/Lock"));

            // Each click fills the first free open slot: Gatling (id 0) goes to slot 1, Cannon (id
            // 2) to slot 2, and the other six entries stay -1.
            World.Run("click " + Towers + "Gatling", "click " + Towers + "Cannon", "wait 1");
            Assert.Equal(new[] { 0, 2, -1, -1, -1, -1, -1, -1 }, Chosen());
            Assert.Equal("tower_icon_3", GameObject.Find(Popup + "Loadout/Slots/Slot2/Icon(Clone)").GetComponent<UISprite>().spriteName);
            Assert.Equal("100", Text(Popup + "Loadout/Slots/Slot2/Price(Clone)"));
            Assert.Equal("Cannon", Text(Popup + "Info/Name"));
            Assert.Equal("tower_thumbnail_2", GameObject.Find(Popup + "Info/Thumbnail").GetComponent<UISprite>().spriteName);
            // The choice is kept per tower id: the key ends in the tower id, 2 for Cannon, and
            // holds the slot index, 1 for the second slot.
            Assert.Equal(1, PlayerPrefs.GetInt("KEY_AUTO_SELECT_TOWER2"));

            // Sniper (id 3) finds no free open slot and is not placed, yet its info still replaces
            // Cannon's.
            World.Run("click " + Towers + "Sniper", "wait 1");   // both open slots are full
            Assert.Equal(-1, Chosen()[2]);
            Assert.Equal("Sniper", Text(Popup + "Info/Name"));

            // Clicking a chosen tower again takes it out and leaves its slot empty, while Cannon
            // keeps slot 2; Gatling's key then holds -1.
            World.Run("click " + Towers + "Gatling", "wait 1");
            Assert.Equal(new[] { -1, 2 }, Chosen().Take(2));
            Assert.False(Shown(Popup + "Loadout/Slots/Slot1/Icon(Clone)"));
            Assert.Equal(-1, PlayerPrefs.GetInt("KEY_AUTO_SELECT_TOWER0"));
            // Sniper takes the freed slot 1, then clicking the filled Slot2 empties it, so a click
            // on a slot removes its tower.
            World.Run("click " + Towers + "Sniper", "wait 1", "click " + Popup + "Loadout/Slots/Slot2", "wait 1");
            Assert.Equal(new[] { 3, -1 }, Chosen().Take(2));
            // Cannon again fills the first free slot, which is now slot 2.
            World.Run("click " + Towers + "Cannon", "wait 1");
            Assert.Equal(new[] { 3, 2 }, Chosen().Take(2));
        }

        [Fact]
        public void TheLoadoutIsReselectedWhenThePopupOpensAgain()
        {
            Open();
            // Sniper, Gatling and the atomic bomb are chosen, the popup is closed and the world
            // restarts, so what comes back must have been saved.
            World.Run("click " + Towers + "Sniper", "click " + Towers + "Gatling", "click " + Weapons + "AtomicBomb", "wait 1");
            World.Run("click " + Popup + "Close", "wait 1");
            World.Restart();
            Engine.LoadSceneNow("worldmap");
            World.Run("wait 1", "click UIRoot/MainMenu(Clone)/Campaign");
            Reopen();
            World.Run("wait 2");
            // The towers come back in their old slots and order: Sniper (3) first, Gatling (0)
            // second.
            Assert.Equal(new[] { 3, 0, -1 }, Chosen().Take(3));
            Assert.True(Shown(Special + "Icon(Clone)"));
            Assert.Equal(0, GameData.Instance.WeaponId);
            Assert.True(StartEnabled());
        }

        [Fact]
        public void ALockedTowerOrWeaponOffersTheShopAndTheLocksRefreshWhenItCloses()
        {
            Open();
            // Glue is locked, so the click shows the shop question instead of choosing it.
            World.Run("click " + Towers + "Gatling", "wait 1", "click " + Towers + "Glue");
            Assert.True(Shown(Towers + "Glue/Lock"));
            Assert.Equal("You have not unlocked this item yet.\nDo you want to open shop?", GameObject.Find(Message + "Message").GetComponent<UnityEngine.UI.Text>().text);
            World.Run("click " + Message + "No");
            Assert.False(Shown("ApplicationEntry/Shop"));
            // No only closes the question: the shop stays closed and the loadout, Gatling in slot
            // 1, does not change.
            Assert.Equal(new[] { 0, -1 }, Chosen().Take(2));

            World.Run("click " + Towers + "Glue", "click " + Message + "Yes");
            // Yes opens the shop on the tab that matches the kind of item clicked, here towers.
            Assert.True(GameObject.Find("ApplicationEntry/Shop/Tabs/Tower").GetComponent<UnityEngine.UI.Toggle>().isOn);
            // Diamonds are set before buying so that the purchase, confirmed by the second Yes,
            // can go through.
            Config.Instance.NumberDiamond = 300;
            World.Run("click ApplicationEntry/Shop/Pages/Tower/Tower/Buy", "click " + Message + "Yes");
            Assert.True(Shown(Towers + "Glue/Lock"));   // until the shop closes
            World.Run("click ApplicationEntry/Shop/Close");
            Assert.False(Shown(Towers + "Glue/Lock"));
            // Glue (id 10) goes to slot 2 because Gatling still holds slot 1; the next click takes
            // Gatling out.
            World.Run("click " + Towers + "Glue", "wait 1", "click " + Towers + "Gatling", "wait 1");
            Assert.Equal(new[] { -1, 10, -1 }, Chosen().Take(3));   // the chosen tower went back, not into a second slot

            World.Run("click " + Weapons + "LandMine", "click " + Message + "Yes");
            Assert.True(GameObject.Find("ApplicationEntry/Shop/Tabs/Weapon").GetComponent<UnityEngine.UI.Toggle>().isOn);
            // The weapon is unlocked straight in the user data while the shop is open; like the
            // tower, its lock is refreshed only when the shop closes.
            UserData.Instance.SetWeaponLockStatus(1);
            World.Run("click ApplicationEntry/Shop/Close", "click " + Weapons + "LandMine", "wait 1");
            Assert.False(Shown(Weapons + "LandMine/Lock"));
            // Land mine has weapon id 1, and once unlocked a click chooses it.
            Assert.Equal(1, GameData.Instance.WeaponId);
        }

        [Fact]
        public void AWeaponGoesIntoTheSpecialSlotSwapsWithAnotherAndGoesBack()
        {
            // The action unlocks weapon 2 and raises an upgrade level in the save before the scene
            // loads; RefreshBuff recomputes the global buff so the shown cooldowns include it.
            Open(1, () =>
            {
                UserData.Instance.SetWeaponLockStatus(2);
                UserDataScriptableObject.Instance.GlobalUpgradeProgress.Data.Tiers[1].Option2Level = 2;   // weapons cool down 20% faster
                Parameter.GlobalBuff.Instance.RefreshBuff();
            });
            // The weapon list and, after the choice, the special slot both show the same reduced
            // cooldown, 48s.
            Assert.Equal("48s", Text(Weapons + "AtomicBomb/Cooldown"));
            World.Run("click " + Weapons + "AtomicBomb", "wait 1");
            Assert.Equal("48s", Text(Special + "Cooldown(Clone)"));
            Assert.True(Shown(Special + "Selected"));
            Assert.Equal("Atomic Bomb", Text(Popup + "Info/Name"));
            Assert.Equal(0, GameData.Instance.WeaponId);
            // The weapon key ends in the weapon id and holds 0; the default of -1 makes a missing
            // key fail the check.
            Assert.Equal(0, PlayerPrefs.GetInt("KEY_AUTO_SELECT_WEAPON0", -1));

            // There is only one special slot: choosing another weapon swaps it in, leaves a single
            // cooldown label there, and deletes the old weapon's key instead of setting it to -1.
            World.Run("click " + Weapons + "GravityField", "wait 1");
            Assert.Equal("weapon_icon_2", GameObject.Find(Special + "Icon(Clone)").GetComponent<UISprite>().spriteName);
            Assert.Single(GameObject.Find(Popup + "Loadout/Special").GetComponentsInChildren<UILabel>());
            Assert.Equal(2, GameData.Instance.WeaponId);
            Assert.False(PlayerPrefs.HasKey("KEY_AUTO_SELECT_WEAPON0"));

            // Clicking the chosen weapon again empties the special slot, shows Empty, and deletes
            // its key too.
            World.Run("click " + Weapons + "GravityField", "wait 1");
            Assert.False(Shown(Special + "Icon(Clone)") || Shown(Special + "Selected"));
            Assert.True(Shown(Special + "Empty"));
            Assert.False(PlayerPrefs.HasKey("KEY_AUTO_SELECT_WEAPON2"));
            // A click on the filled special slot also clears it.
            World.Run("click " + Weapons + "AtomicBomb", "wait 1", "click " + Popup + "Loadout/Special", "wait 1");
            Assert.False(Shown(Special + "Icon(Clone)"));
        }

        [Fact]
        public void StartNeedsATowerAndAWeaponAndLoadsTheBattleWithTheLoadout()
        {
            // Map 0 gets a saved status so that the second map's popup can be opened; "Map (2)"
            // later starts MapID 1.
            Open(2, () => UserData.Instance.SetMapStatus(0, 2));
            // Start stays disabled with only a tower chosen, becomes enabled once a weapon is
            // added, and is disabled again when the only tower's slot is emptied.
            Assert.False(StartEnabled());
            World.Run("click " + Popup + "Levels/Hard", "click " + Towers + "Frost", "wait 1");
            Assert.False(StartEnabled());
            World.Run("click " + Weapons + "AtomicBomb", "wait 1");
            Assert.True(StartEnabled());
            World.Run("click " + Popup + "Loadout/Slots/Slot1", "wait 1");
            Assert.False(StartEnabled());
            // Sniper (3) takes the free slot 1 and Frost (1) goes into slot 2.
            World.Run("click " + Towers + "Sniper", "click " + Towers + "Frost", "wait 1");

            // Start writes the map, the chosen difficulty, all eight slot entries, the weapon and
            // the last map played, shows the loading screen and, two seconds later, the gameplay
            // scene is current.
            World.Run("click " + Popup + "Start");
            Assert.Equal(1, GameData.Instance.MapID);
            Assert.Equal(BattleLevel.Hard, GameData.Instance.BattleLevel);
            Assert.Equal(new[] { 3, 1, -1, -1, -1, -1, -1, -1 }, GameData.Instance.towerIdsSelected);
            Assert.Equal(0, GameData.Instance.WeaponId);
            Assert.Equal(1, UserData.Instance.lastMapIdPlayed);
            Assert.True(Shown("Loading/Top"));
            World.Run("wait 2");
            Assert.Equal("gameplay", Engine.CurrentScene);

            // Back on the map an earlier mission starts with the same loadout, and the last map played stays.
            Engine.LoadSceneNow("worldmap");
            World.Run("wait 1", "click UIRoot/MainMenu(Clone)/Campaign");
            Reopen(1);
            World.Run("wait 2", "click " + Popup + "Start");
            Assert.Equal(0, GameData.Instance.MapID);
            Assert.Equal(new[] { 3, 1, -1 }, GameData.Instance.towerIdsSelected.Take(3));
            Assert.Equal(1, UserData.Instance.lastMapIdPlayed);
        }

        [Fact]
        public void TheMapAndTowerTutorialsShowUntilPassedAndHoldTheBackKey()
        {
            // Open's map click has passed the map tutorial, so the popup opens with the tower
            // tutorial's hand shown.
            Open();
            Assert.False(Shown("UIRoot/ViewMap/TutorialSelectMap/Hand"));   // passed by the map's click
            Assert.Equal(1, PlayerPrefs.GetInt("TutorialSelectMapPassed"));
            Assert.True(Shown(Popup + "TutorialSelectTowers/Hand"));
            // While the tutorial is active, Escape does not close the popup; once the popup is
            // closed no tutorial is active, and Escape goes back to the main menu.
            World.Run("key Escape");
            Assert.True(Shown(Popup + "Name"));
            World.Run("click " + Popup + "Close", "wait 1");
            Assert.False(TutorialUnit.HasActiveTutorial);
            World.Run("key Escape");
            Assert.True(Shown("UIRoot/MainMenu(Clone)/Campaign"));

            World.Run("click UIRoot/MainMenu(Clone)/Campaign");
            Reopen();
            // Starting with a tower and a weapon marks the tower tutorial as passed.
            World.Run("click " + Towers + "Gatling", "click " + Weapons + "AtomicBomb", "wait 1", "click " + Popup + "Start");
            Assert.Equal(1, PlayerPrefs.GetInt("TutorialSelectTowersPassed"));
            Assert.False(TutorialUnit.HasActiveTutorial);

            // After World.Start the map tutorial's hand is shown again, so neither passed flag is
            // kept; Escape then leaves the map view open.
            World.Start();
            Engine.LoadSceneNow("worldmap");
            World.Run("wait 1", "click UIRoot/MainMenu(Clone)/Campaign");
            Assert.True(Shown("UIRoot/ViewMap/TutorialSelectMap/Hand"));
            World.Run("key Escape");
            Assert.True(Shown("UIRoot/ViewMap"));
            // Setting both flags by hand before the scene loads hides both hands.
            PlayerPrefs.SetInt("TutorialSelectTowersPassed", 1);
            PlayerPrefs.SetInt("TutorialSelectMapPassed", 1);
            Engine.LoadSceneNow("worldmap");
            World.Run("wait 1", "click UIRoot/MainMenu(Clone)/Campaign");
            Assert.False(Shown("UIRoot/ViewMap/TutorialSelectMap/Hand"));
            Reopen();
            Assert.False(Shown(Popup + "TutorialSelectTowers/Hand"));
        }

        [Fact]
        public void TheDebugButtonUnlocksTheTowers()
        {
            Open();
            // The debug button unlocks every tower: Tesla loses its lock and Inferno, id 14, can
            // be chosen into slot 1.
            World.Run("click " + Popup + "Loadout/UnlockAllTowers", "click " + Towers + "Inferno", "wait 1");
            Assert.False(Shown(Towers + "Tesla/Lock"));
            Assert.Equal(14, Chosen()[0]);
        }
    }
}
