// The world map's global upgrades and wiki (issue 9's jobs): tiers from the stars, choosing and keeping an option and its buff,
// reset, the upgrade tutorial, and the wiki's tabs, lists and content.
using Data;
using Gameplay;
using Middle;
using Parameter;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Each test starts a fresh world through Enter or OpenUpgrades, drives the UI with clicks on
    /// GameObject paths through World.Run, and then checks labels, sprites, buffs and the saved
    /// upgrade progress.
    /// </summary>
    public class UpgradesWikiTests
    {
        /// <summary>
        /// Path prefixes for the upgrade popup and the wiki; the wiki's root ends in "(Clone)"
        /// because Unity gives an instantiated object that name.
        /// </summary>
        const string Popup = "UIRoot/UpgradePopup/", Wiki = "UIRoot/Wiki(Clone)/";

        /// <summary>A first run with slot 0 holding the stars of its first maps, on the world map (the upgrade tutorial passed unless asked for).</summary>
        static void Enter(bool tutorial, params int[] stars)
        {
            World.Start();
            // The three tutorial flags are written before the slot is read and the scene loads, so
            // the world map sees them from the start: 0 leaves each step pending and 1 marks it
            // passed.
            foreach (string step in new[] { "Button", "Panel", "Instruction" }) PlayerPrefs.SetInt("TutorialGlobalUpgrade" + step + "Passed", tutorial ? 0 : 1);
            // Slot 0 is read before the map statuses are set, so the stars land in that slot's
            // data.
            ReadWriteData.Instance.ReadSlotData(0);
            // Stars are given per map in order; Enter(false, 3, 2) gives map 0 three stars and map
            // 1 two, five in all.
            for (int i = 0; i < stars.Length; i++) UserData.Instance.SetMapStatus(i, stars[i]);
            Engine.LoadSceneNow("worldmap");
            // Gives the world map a second to finish starting before any click.
            World.Run("wait 1");
        }

        static void OpenUpgrades(params int[] stars)
        {
            Enter(false, stars);
            // Clicking the world map's Upgrade button opens the popup whose objects sit under
            // Popup.
            World.Run("click UIRoot/Upgrade");
        }

        static void Buy(string option, int times = 1)
        {
            // The option is selected once. Each later press of UpgradeButton buys one level only
            // if the rules allow it, so for a rejected option the button stays disabled and the
            // presses change nothing.
            World.Run("click " + Popup + "Tiers/" + option);
            for (int i = 0; i < times; i++) World.Run("click " + Popup + "UpgradeButton");
        }

        /// <summary>
        /// GameObject.Find returns only active objects, so false means the object is hidden or
        /// absent.
        /// </summary>
        static bool Shown(string path) { return GameObject.Find(path) != null; }

        /// <summary>
        /// Throws if the path is not active, so a missing label fails the test.
        /// </summary>
        static string Text(string path) { return GameObject.Find(path).GetComponent<UILabel>().text; }

        /// <summary>
        /// An option counts as open only when its sprite is tinted exactly white; any other tint
        /// reads as locked.
        /// </summary>
        static bool Open(string option) { return GameObject.Find(Popup + "Tiers/" + option).GetComponent<UISprite>().color == Color.white; }

        static bool CanUpgrade() { return GameObject.Find(Popup + "UpgradeButton").GetComponent<UIButton>().isEnabled; }

        /// <summary>
        /// Reads the progress of whichever slot was read last, so after ReadSlotData(1) it shows
        /// slot 1.
        /// </summary>
        static GlobalUpgradeProgressData Progress() { return UserDataScriptableObject.Instance.GlobalUpgradeProgress.Data; }

        [Fact]
        public void OpeningTheUpgradesShowsEachTierFromTheStars()
        {
            OpenUpgrades();
            Assert.False(Open("Tier1/Option1"));   // no star to spend yet

            // OpenUpgrades starts a new world, so the empty run above does not carry over; three
            // plus two stars give 5 to spend out of 5 earned.
            OpenUpgrades(3, 2);

            Assert.Equal("5/5", Text(Popup + "Stars"));
            Assert.True(Open("Tier1/Option1") && Open("Tier1/Option2"));
            // Tier 2 stays locked until tier 1 is maxed.
            Assert.False(Open("Tier2/Option1") || Open("Tier2/Option2"));
            // Nothing is selected yet, so the NotSelected panel shows and the button is off.
            Assert.True(Shown(Popup + "NotSelected") && !CanUpgrade());

            // One level of tier 1's second option costs one star.
            Buy("Tier1/Option2");
            Assert.True(Shown(Popup + "Tiers/Tier1/Option2/Level1") && !Shown(Popup + "Tiers/Tier1/Option2/Level2"));
            Assert.Equal("1/6", Text(Popup + "Tiers/Tier1/Stars"));
            // The title names tier 1's second option as Early Call, followed by its level.
            Assert.Equal("Early Call - Level 1", Text(Popup + "Selected/Title"));
        }

        [Fact]
        public void AChosenOptionSpendsStarsStaysAfterARestartAndGivesItsBuff()
        {
            // Ten stars in all. Option1 levels 1, 2 and 3 cost 1 + 2 + 3 = 6 stars and tier 2's
            // first level 1 more, so 7 are spent and 3 of 10 are left.
            OpenUpgrades(5, 5);
            Buy("Tier1/Option1", 3);
            Buy("Tier2/Option2");

            Assert.Equal("3/10", Text("UIRoot/StarCount"));
            // Three levels of kill gold give 3 gold a kill; one level of tier 2's second option
            // gives a 10 percent weapon cooldown cut.
            Assert.Equal(3f, GlobalBuff.Instance.GetValue(GlobalUpgradeItem.KillGoldBonus));
            Assert.Equal(10f, GlobalBuff.Instance.GetValue(GlobalUpgradeItem.SpecialWeaponCoolDownCutOffPercentage));
            // Early Call stays 0 because tier 1 holds only the option that was taken.
            Assert.Equal(0f, GlobalBuff.Instance.GetValue(GlobalUpgradeItem.EarlyCall));

            // Restarting and reading slot 0 again shows the purchase was saved, not just kept in
            // memory.
            World.Restart();
            ReadWriteData.Instance.ReadSlotData(0);
            Assert.Equal(7, Progress().StarsSpent);
            Assert.Equal(3f, GlobalBuff.Instance.GetValue(GlobalUpgradeItem.KillGoldBonus));
            // The Scout's base of 5 plus the bonus of 3.
            Assert.Equal(5 + 3, EnemyParameterManager.Instance.GetEnemyParameter(0, 0).value);   // the Scout's kill gold, read at the start
            // Another save slot keeps its own upgrades.
            ReadWriteData.Instance.ReadSlotData(1);
            // Slot 1 never bought anything, so it has no stars spent and no bonus.
            Assert.Equal(0, Progress().StarsSpent);
            Assert.Equal(0f, GlobalBuff.Instance.GetValue(GlobalUpgradeItem.KillGoldBonus));
        }

        [Fact]
        public void AnOptionTheRulesRejectIsNotBought()
        {
            // Four stars in all.
            OpenUpgrades(2, 2);
            Buy("Tier2/Option1");                 // the next tier opens only when this one is maxed
            Assert.False(CanUpgrade());
            // Levels 1 and 2 cost 1 + 2 = 3 stars, leaving 1.
            Buy("Tier1/Option1", 2);
            Buy("Tier1/Option2");                 // a tier takes one of its two options
            Assert.False(CanUpgrade());
            Buy("Tier1/Option1");                 // level 3 costs 3 stars, 1 is left
            Assert.False(CanUpgrade());

            // Only the two levels of Option1 were bought.
            Assert.Equal(3, Progress().StarsSpent);
            Assert.Equal(2, Progress().Tiers[0].Option1Level);
            // Both levels are 0, so a single sum checks them together.
            Assert.Equal(0, Progress().Tiers[0].Option2Level + Progress().Tiers[1].Option1Level);
        }

        [Fact]
        public void ResetCostsDiamondsGivesTheStarsBackAndClearsTheBuffs()
        {
            // Five stars; two levels of Option2 spend 1 + 2 = 3 of them.
            OpenUpgrades(5);
            Buy("Tier1/Option2", 2);
            Assert.False(GameObject.Find(Popup + "Reset").GetComponent<UIButton>().isEnabled);   // 20 diamonds needed

            // With 25 diamonds, the 20 a reset costs leaves 5.
            Config.Instance.NumberDiamond = 25;
            World.Run("click UIRoot/Upgrade", "click UIRoot/Upgrade", "click " + Popup + "Reset");

            Assert.Equal(5, Config.Instance.NumberDiamond);
            // All 5 stars come back, both in the popup and on the world map's counter.
            Assert.Equal("5/5", Text(Popup + "Stars"));
            Assert.Equal("5/5", Text("UIRoot/StarCount"));
            Assert.False(Shown(Popup + "Tiers/Tier1/Option2/Level1"));
            // The Early Call buff bought above is gone.
            Assert.Equal(0f, GlobalBuff.Instance.GetValue(GlobalUpgradeItem.EarlyCall));
            World.Restart();
            ReadWriteData.Instance.ReadSlotData(0);
            // After a restart, both the spent stars and the option's level are 0 in the saved
            // data.
            Assert.Equal(0, Progress().StarsSpent + Progress().Tiers[0].Option2Level);
        }

        /// <summary>From the world map to a battle on map 2 (Normal, the loadout's clicks given): the gold a Scout killed there pays.</summary>
        static int KillGoldInABattle(params string[] loadout)
        {
            const string map = "click UIRoot/ViewMap/Maps/Theme0/Map (2)", popup = "click UIRoot/MapLevel(Clone)/";
            World.Run("click UIRoot/MainMenu(Clone)/Campaign", map, "wait 1", map, "wait 1", popup + "Levels/Normal");
            // Each loadout entry is a click on a path under the level popup's Loadout, such as
            // "Towers/Gatling".
            foreach (string item in loadout) World.Run(popup + "Loadout/" + item);
            World.Run(popup + "Start", "wait 2");
            // The gold before the kill is the baseline. Enemy 0 is put 5 seconds from the end,
            // killed, and half a second later the difference is what that one kill paid.
            int money = GameData.Instance.Money;
            BattleTests.Kill(BattleTests.Put(0, 0, 5f));
            World.Run("wait 0.5");
            return GameData.Instance.Money - money;
        }

        /// <summary>
        /// Joins the three save slot strings so one comparison covers all of them.
        /// </summary>
        static string Slots() { return PlayerPrefs.GetString("slot_0") + PlayerPrefs.GetString("slot_1") + PlayerPrefs.GetString("slot_2"); }

        [Fact]
        public void BountyPaysFromTheNextBattleAndAResetTakesItBackWithTheSlotsKept()
        {
            OpenUpgrades(5, 5);
            // Two levels of bounty, paid for with 1 + 2 = 3 of the 10 stars.
            Buy("Tier1/Option1", 2);
            World.Run("click " + Popup + "Close");
            // Snapshot taken before the battle scene loads its tables.
            string slots = Slots();

            // Base kill gold 5 plus the level 2 bounty of 2.
            Assert.Equal(5 + 2, KillGoldInABattle("Towers/Gatling", "Weapons/AtomicBomb"));
            Assert.Equal(slots, Slots());   // the scene's reading of the tables leaves the save slots as they were

            const string setting = "click Canvas/Popups/SettingPopup(Clone)/Group/";
            // Quits the battle through the settings popup and waits for the world map.
            World.Run("click Canvas/Setting", "wait 1", setting + "Normal/Quit", setting + "Confirm/Yes", "wait 3");
            // Exactly the 20 diamonds a reset costs.
            Config.Instance.NumberDiamond = 20;
            World.Run("click UIRoot/Upgrade", "click " + Popup + "Reset", "click " + Popup + "Close");
            // After the reset, the kill pays only the base 5.
            Assert.Equal(5, KillGoldInABattle("Weapons/AtomicBomb"));
        }

        [Fact]
        public void TheUpgradeTutorialShowsOnceFromThreeStars()
        {
            // Two stars are below the three the tutorial needs, so the hand stays hidden.
            Enter(true, 2);
            Assert.False(Shown("UIRoot/Upgrade/TutorialGlobalUpgradeButton/Hand"));

            Enter(true, 3);
            Assert.True(Shown("UIRoot/Upgrade/TutorialGlobalUpgradeButton/Hand") && TutorialUnit.HasActiveTutorial);
            // Clicking the button moves the tutorial from the button's hand to the popup's hand
            // and its confirm dialog.
            World.Run("click UIRoot/Upgrade");
            Assert.False(Shown("UIRoot/Upgrade/TutorialGlobalUpgradeButton/Hand"));
            Assert.True(Shown(Popup + "TutorialGlobalUpgradePanel/Hand") && Shown(Popup + "ConfirmTutorial"));
            // Answering yes opens the tutorial popup and closes the dialog.
            World.Run("click " + Popup + "ConfirmTutorial/Yes");
            Assert.True(Shown("UIRoot/UpgradeTutorialPopup") && !Shown(Popup + "ConfirmTutorial"));
            // Closing the tutorial popup and then choosing an option ends the tutorial.
            World.Run("click UIRoot/UpgradeTutorialPopup/Close", "click " + Popup + "Tiers/Tier1/Option1");
            Assert.False(Shown("UIRoot/UpgradeTutorialPopup") || Shown(Popup + "TutorialGlobalUpgradePanel/Hand"));
            Assert.False(TutorialUnit.HasActiveTutorial);

            World.Restart();
            // Enter is not used here, so the flags saved by the run stay in place. The game is
            // entered from its start screen, and no step of the tutorial shows again.
            World.Run("wait 1", "click Canvas/StartScreen/Start", "wait 2", "click UIRoot/Upgrade");
            Assert.False(Shown("UIRoot/Upgrade/TutorialGlobalUpgradeButton/Hand") || Shown(Popup + "TutorialGlobalUpgradePanel/Hand") || Shown(Popup + "ConfirmTutorial"));
        }

        [Fact]
        public void TheWikiListsEachTabsItemsAndShowsTheClickedOne()
        {
            Enter(false);
            World.Run("click UIRoot/Wiki", "click " + Wiki + "Tabs/Towers", "wait 0.5");
            // The tower grid holds one button per tower the parameters define, and Gatling is
            // shown first.
            Assert.Equal(TowerParameter.Instance.GetNumberOfTower(), GameObject.Find(Wiki + "TowerList/Grid").transform.childCount);
            Assert.Equal("Gatling", Text(Wiki + "Content/Name"));
            // Button 3's name, description and thumbnail all come from tower index 3.
            World.Run("click " + Wiki + "TowerList/Grid/Tower button 3");
            Assert.Equal(TowerParameter.Instance.GetTowerName(3), Text(Wiki + "Content/Name"));
            Assert.Equal(TowerParameter.Instance.GetTowerDescription(3), Text(Wiki + "Content/Description"));
            Assert.Equal("Reload", Text(Wiki + "Content/Stat3/Name"));
            Assert.Equal("tower_thumbnail_3", GameObject.Find(Wiki + "Content/Image").GetComponent<UISprite>().spriteName);
            Assert.True(Shown(Wiki + "Backgrounds/TowerBackground"));

            // The weapon tab's first item shows the weapon with id 1.
            World.Run("click " + Wiki + "Tabs/Weapons", "wait 0.5", "click " + Wiki + "WeaponList/Grid/Item(Clone)");
            Assert.Equal(WeaponParameter.Instance.GetNumberOfWeapon(), GameObject.Find(Wiki + "WeaponList/Grid").transform.childCount);
            Assert.Equal(WeaponParameter.Instance.GetWeaponName(1), Text(Wiki + "Content/Name"));
            Assert.Equal("Cooldown", Text(Wiki + "Content/Stat3/Name"));
            // Switching tabs hides the tower list and its background.
            Assert.True(Shown(Wiki + "Backgrounds/WeaponBackground") && !Shown(Wiki + "TowerList") && !Shown(Wiki + "Backgrounds/TowerBackground"));
        }

        [Fact]
        public void TheWikiListsOnlyMetEnemiesAndKeepsTheChosenOne()
        {
            Enter(false);
            // Marks enemies 5 and 2 as met, in that order.
            UnlockedEnemies.IsEnemyFirstTime(5);
            UnlockedEnemies.IsEnemyFirstTime(2);
            World.Run("click UIRoot/Wiki", "click " + Wiki + "Tabs/Enemies", "wait 0.5");
            // The first item is enemy 2 even though 5 was met first, and the list holds only the
            // two met enemies.
            Assert.Equal("enemy_icon_2", GameObject.Find(Wiki + "EnemyList/Grid/Item/Icon").GetComponent<UISprite>().spriteName);
            Assert.Equal(2, GameObject.Find(Wiki + "EnemyList/Grid").transform.childCount);
            Assert.Equal(EnemyParameterManager.Instance.GetEnemyName(2), Text(Wiki + "Content/Name"));

            // Errors are gathered while the second item is chosen and the tab is left and
            // reopened; enemy 5 must still be shown after that.
            string errors = World.Errors(() => World.Run("click " + Wiki + "EnemyList/Grid/Item(Clone)", "click " + Wiki + "Tabs/Towers", "wait 0.5",
                "click " + Wiki + "Tabs/Enemies", "wait 0.5"));
            Assert.Equal("", errors);
            Assert.Equal(EnemyParameterManager.Instance.GetEnemyName(5), Text(Wiki + "Content/Name"));
            // Enemies show Speed as their second stat.
            Assert.Equal("Speed", Text(Wiki + "Content/Stat2/Name"));
            Assert.True(Shown(Wiki + "Backgrounds/EnemyBackground"));
        }
    }
}
