// Towers (issue 11's jobs): the tower bar, building by drag, attacking with bullets, upgrading, selling, links, the popups.
using System.Collections.Generic;
using System.Linq;
using Gameplay;
using Middle;
using Parameter;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// These helpers are internal because other test classes use them to set up battles. Battle,
    /// Drag, Put and Tap together form the usual order: start a battle, build, spawn enemies, then
    /// open the tower popup.
    /// </summary>
    public class TowersTests
    {
        /// <summary>A battle started the quick way BattleTests uses, with the given towers in the bar.</summary>
        internal static void Battle(int map, params int[] towers) { Battle(new string[0], map, towers); }

        /// <summary>The same, with the named switches of the title's TEST panel flipped first.</summary>
        internal static void Battle(string[] switches, int map, params int[] towers)
        {
            Engine.Reset();   // the last test's teardown makes a GameplayManager (notes M19) that World.Start would keep as the singleton
            World.Start();
            // The switches are flipped on the title screen, before the gameplay scene is loaded.
            if (switches.Length > 0) BattleTests.TestPanel(switches);
            World.Run("wait 0.1");
            GameData.Instance.MapID = map;
            GameData.Instance.BattleLevel = BattleLevel.Normal;
            // The list order gives the bar slots. With Battle(1, 0, 2, 7), Slot0 holds tower 0,
            // Slot1 holds tower 2, Slot2 holds tower 7, and Slot3 is shown locked.
            GameData.Instance.towerIdsSelected = towers.ToList();
            GameData.Instance.WeaponId = 0;
            Config.Instance.currentMapLevelSelected = map;
            // Every choice is written before LoadScene, and the one-second wait lets the scene
            // come up before the test acts.
            GameApplication.Instance.LoadScene(GameApplication.GameplaySceneName);
            World.Run("wait 1");
        }

        /// <summary>Drags the bar's slot to a point (the tower lands 0.8 above the finger) and releases it.</summary>
        internal static string Drag(int slot, float x, float y)
        {
            // The short waits between moving and releasing give the drag time to register. The
            // returned text is the output of World.Run.
            return World.Run("press Canvas/TowerBar/Slot" + slot, "move " + x + " " + y, "wait 0.1", "release", "wait 0.1");
        }

        /// <summary>An enemy put on a gate's path some seconds before its end, as BattleTests does.</summary>
        internal static EnemyModel Put(int id, int gate, float secondsToEnd)
        {
            float speed = EnemyParameterManager.Instance.GetEnemyParameter(id, 0).speed;
            // The second argument is the walking time of the whole line less secondsToEnd. For
            // example, a 40-unit line at speed 2 takes 20 s, so secondsToEnd 14 gives 6.
            SpawnEnemy.Current.SpawnAdditionEnemy(id, LineManager.Current.GetLine(gate, 0).Length / speed - secondsToEnd, speed, gate, 0);
            // The spawned enemy is taken to be the last one added to the active list.
            return GameData.Instance.listActiveEnemy.Last();
        }

        /// <summary>
        /// The most recently added active tower is returned.
        /// </summary>
        static TowerModel Tower() { return GameData.Instance.ListActiveTower.Last(); }

        /// <summary>Taps the tower and keeps the finger over its popup.</summary>
        internal static string Tap(TowerModel tower) { return World.Run("click " + tower.name, "move 4.5 -1", "show Canvas/UpgradeTowerPopup"); }

        /// <summary>
        /// The prefix already holds "click ", so Panel + button is a whole command.
        /// </summary>
        internal const string Panel = "click Canvas/UpgradeTowerPopup/Panel/";

        /// <summary>Starts the charged tower's hellfire from its popup and taps outside to close the popup.</summary>
        internal static void Hellfire(TowerModel tower) { World.Run("click " + tower.name, "move 4.5 -1", Panel + "Hellfire", "move 0 2", "click Canvas/Money"); }

        /// <summary>The drawn radius of the tapped tower's range circle, in world units.</summary>
        static float RangeRadius()
        {
            GameObject circle = GameObject.Find("TowerRange(Clone)/RangeAttackMax");
            // The radius is the circle's x scale times the sprite's width, halved, so a scale that
            // draws 4.4 units wide gives 2.2.
            return circle.transform.localScale.x * circle.GetComponent<SpriteRenderer>().sprite.bounds.size.x / 2;
        }

        /// <summary>How many of the tower sound manager's sources play the clip at the volume.</summary>
        static int Playing(string clip, string volume)
        {
            // Splitting on the exact line gives one more piece than there are playing sources.
            return World.Run("show SoundFxManager").Split(clip + "  [AudioSource isPlaying=True volume=" + volume + "]").Length - 1;
        }

        [Fact]
        public void TheBarShowsEachChosenTowersPriceAndIconGreyedWhenMoneyIsShort()
        {
            Battle(1, 0, 2, 7);
            string bar = World.Run("show Canvas/TowerBar");
            Assert.Contains("Slot1\n    Price  [Text text=100]\n    Icon  [Image sprite=icon_tower_2", bar);
            Assert.Contains("icon_tower_7", bar);
            Assert.Contains("Slot3\n    Lock", bar);
            // With 90, the tower in Slot1 (price 100) can't be paid for, so its icon is greyed and
            // pressing it builds nothing.
            GameData.Instance.Money = 90;
            World.Run("wait 0.1");
            Assert.Equal(Color.white, GameObject.Find("Canvas/TowerBar/Slot0/Icon").GetComponent<UnityEngine.UI.Image>().color);
            Assert.NotEqual(Color.white, GameObject.Find("Canvas/TowerBar/Slot1/Icon").GetComponent<UnityEngine.UI.Image>().color);
            World.Run("press Canvas/TowerBar/Slot1", "release");
            Assert.Null(GameObject.Find("Tower_2_0(Clone)(Clone)"));
        }

        [Fact]
        public void ADraggedTowerIsPaidAndBuiltOverItsBuildTimeOnFreeGround()
        {
            Battle(1, 0, 2, 7);
            Drag(1, 0, -1);
            // Starting from 220, the tower in Slot1 costs 100, and it is paid at release, before
            // it is built.
            Assert.Equal(120, GameData.Instance.Money);
            Assert.Empty(GameData.Instance.ListActiveTower);
            // Halfway through the build, the fill image is shown.
            Assert.Contains("Filled  [Image", World.Run("wait 0.5", "show Pools/BuildFilled"));
            World.Run("wait 0.5");
            // The finger was at y = -1, so the tower stands 0.8 higher, at -0.2.
            Assert.Equal(-0.2f, Tower().transform.position.y, 3);
            Assert.Equal(2, Tower().Id);
            Assert.DoesNotContain("Filled  [Image", World.Run("show Pools/BuildFilled"));
        }

        [Fact]
        public void ATowerReleasedOnABlockedAreaOrAnotherTowerIsRefusedAndReturned()
        {
            Battle(1, 0, 2, 7);
            Drag(0, -4.5f, -2.3f);
            // A refused drop on the blocked area takes no money from the 220.
            Assert.Equal(220, GameData.Instance.Money);
            Assert.False(GameObject.Find("Towers").GetComponentsInChildren<TowerModel>().Any());
            Assert.Null(GameObject.Find("Tower_0_0(Clone)(Clone)"));
            Drag(0, 0, -1);
            World.Run("wait 1.1");
            // A drop 0.3 from the standing tower is refused, so the money stays at 150 after the
            // first 70 paid.
            Drag(0, 0.3f, -1);
            Assert.Equal(150, GameData.Instance.Money);
            Assert.Single(GameData.Instance.ListActiveTower);
            Drag(0, 1.5f, -1);
            // A drop 1.5 away is accepted, which takes the money from 150 to 80.
            Assert.Equal(80, GameData.Instance.Money);
        }

        [Fact]
        public void ATowerShootsEnemiesInRangeTillTheyDieForTheirValue()
        {
            Battle(1, 3, 2, 7);
            Drag(0, 0, -1.5f);
            World.Run("wait 1.6");
            EnemyModel trooper = Put(1, 0, 14f);
            World.Run("wait 1");
            // Starting from 150 health, one hit leaves 70 and a critical hit leaves -10.
            Assert.Contains(trooper.HealthController.CurrentHealth, new[] { 70f, -10f });   // 80 a hit, twice that on a critical hit
            Assert.NotEqual(0f, Tower().gun.eulerAngles.z);
            World.Run("wait 2");
            Assert.False(trooper.gameObject.activeSelf);
            // 220 less this tower's 120 leaves 100, and the kill adds the trooper's 8.
            Assert.Equal(100 + 8, GameData.Instance.Money);
        }

        [Fact]
        public void AGroundTowerLetsAirEnemiesPassAndAnAreaBulletHitsAllNearItsTarget()
        {
            Battle(1, 0, 2, 7);
            Drag(1, 0, -1);
            World.Run("wait 1.1");
            EnemyModel drone = Put(4, 0, 10f);
            EnemyModel first = Put(1, 0, 13.2f), second = Put(1, 0, 13f);
            World.Run("wait 1");
            // The drone keeps its 120 health because this ground tower does not shoot it.
            Assert.Equal(120f, drone.HealthController.CurrentHealth);
            Assert.True(first.HealthController.CurrentHealth < 150f);
            // The two troopers are spawned 0.2 s apart, and the area bullet hits both for the same
            // damage.
            Assert.Equal(first.HealthController.CurrentHealth, second.HealthController.CurrentHealth);
        }

        [Fact]
        public void UpgradingPaysAndReplacesTheTowerTheSecondUltimateNeedsItsUnlock()
        {
            Battle(1, 0, 2, 7);
            GameData.Instance.Money = 1000;
            Drag(0, 0, -1);
            World.Run("wait 1.1");
            TowerModel tower = Tower();
            string popup = Tap(tower);
            // The first click on Upgrade shows the next level, and the second click buys it.
            Assert.Contains("Upgrade  [Button interactable=True] [Image fillAmount=1]\n      Text  [Text text=56]", popup);
            Assert.Contains("Gatling LV 1", popup);
            Assert.Contains("(damage 15)", World.Run(Panel + "Upgrade", "show Canvas/UpgradeTowerPopup/Panel/NextLevel"));
            World.Run(Panel + "Upgrade", "wait 1.6");
            // 1000 less 70 for the tower leaves 930, and the first upgrade costs 56.
            Assert.Equal(930 - 56, GameData.Instance.Money);
            Assert.False(tower.gameObject.activeSelf);
            Assert.Equal(1, Tower().Level);
            Tap(Tower());
            World.Run(Panel + "Upgrade", Panel + "Upgrade", "wait 1.6");
            popup = Tap(Tower());
            Assert.Contains("Ultimate1", popup);
            // The second ultimate is shown locked, and clicking it only opens the warning, so the
            // level stays at 2.
            Assert.Contains("Lock", popup);
            World.Run(Panel + "Ultimate2");
            Assert.Contains("Unlock the second ultimate", World.Run("show Canvas/UpgradeTowerPopup/WarningUlti2Lock"));
            World.Run("click Canvas/UpgradeTowerPopup/WarningUlti2Lock/Close");
            Assert.Equal(2, Tower().Level);

            // Setting this PlayerPrefs key unlocks the second ultimate for tower 0.
            PlayerPrefs.SetInt("ulti2_tower_0", 1);
            Tap(Tower());
            World.Run(Panel + "Ultimate2", Panel + "Ultimate2", "wait 1.6");
            Assert.Equal(4, Tower().Level);
            // The second level costs 84 and the second ultimate 140.
            Assert.Equal(930 - 56 - 84 - 140, GameData.Instance.Money);
        }

        [Fact]
        public void SellingNeedsAConfirmingClickPaysTheValueBackAndIsNoted()
        {
            Battle(1, 0, 2, 7);
            Drag(0, 0, -1);
            World.Run("wait 1.1");
            TowerModel tower = Tower();
            bool sold = false;
            GameData.Instance.OnTowerRemoved += (t, isSold) => sold = isSold;
            Tap(tower);
            Assert.Contains("Confirm  [Text text=OK?]", World.Run(Panel + "Sell", "show Canvas/UpgradeTowerPopup/Panel/Sell"));
            World.Run(Panel + "Upgrade");
            // Clicking another button drops the pending sell confirmation.
            Assert.DoesNotContain("Confirm", World.Run("show Canvas/UpgradeTowerPopup/Panel/Sell"));
            World.Run(Panel + "Sell", Panel + "Sell");
            // 220 less 70 leaves 150, and selling pays back 42.
            Assert.Equal(150 + 42, GameData.Instance.Money);
            Assert.False(tower.gameObject.activeSelf);
            Assert.Empty(GameData.Instance.ListActiveTower);
            Assert.True(sold);
            Assert.Contains("no active object", World.Run("show Canvas/UpgradeTowerPopup/Panel"));
        }

        [Fact]
        public void TowersInRangeLinkForTheBonusAndSellingOrUpgradingBreaksTheLink()
        {
            Battle(1, 0, 2, 7);
            GameData.Instance.Money = 1000;
            Drag(0, 0, -1);
            Drag(0, 1.5f, -1);
            World.Run("wait 1.1");
            TowerModel first = GameData.Instance.ListActiveTower[0], second = GameData.Instance.ListActiveTower[1];
            World.Run("wait 0.1");
            Assert.True(first.isConnectedToOtherTower || second.isConnectedToOtherTower);
            TowerModel linked = first.isConnectedToOtherTower ? first : second, linker = linked.connectedTower;
            Assert.Equal(10, linked.bonusDmgPercent);
            // The base damage of 12 plus the 10% link bonus is 13.2, shown as 13.
            Assert.Equal(13, linked.DamageRound);
            Tap(linker);
            World.Run(Panel + "Sell", Panel + "Sell", "wait 0.1");
            Assert.False(linked.isConnectedToOtherTower);
            // Selling the linker frees the linked tower and sets its bonus back to 0.
            Assert.Equal(0, linked.bonusDmgPercent);

            // A tower linked while its linker's hellfire runs gets the hellfire bonus, and the normal one after it.
            Battle(1, 0, 2, 7);
            GameData.Instance.Money = 1000;
            Drag(0, 0, -1);
            // The wait lets the tower's hellfire charge so that the popup can start it.
            World.Run("wait 21.5");
            TowerModel burning = GameData.Instance.ListActiveTower[0];
            Hellfire(burning);
            Assert.True(burning.isUsingHellFire);
            Drag(0, 1.5f, -1);
            World.Run("wait 1.2");
            TowerModel late = GameData.Instance.ListActiveTower[1];
            Assert.Same(burning, late.connectedTower);
            // The hellfire bonus is 20%, and it falls back to 10% once the 5 s hellfire is over.
            Assert.Equal(20, late.bonusDmgPercent);
            World.Run("wait 5");
            Assert.Equal(10, late.bonusDmgPercent);

            // Upgrading the linker frees the tower it linked: the upgraded one links it again, and selling that frees it.
            Tap(burning);
            World.Run(Panel + "Upgrade", Panel + "Upgrade", "wait 1.6");
            TowerModel upgraded = GameData.Instance.ListActiveTower.Single(t => t != late);
            Assert.Same(upgraded, late.connectedTower);   // the upgraded linker links it again
            Tap(upgraded);
            World.Run(Panel + "Sell", Panel + "Sell", "wait 0.1");
            Assert.False(late.isConnectedToOtherTower);
            Assert.Equal(0, late.bonusDmgPercent);
        }

        [Fact]
        public void TheInformationPopupOpensAndClosesAndTheRangeCircleFollowsTheTappedTower()
        {
            Battle(1, 0, 2, 7);
            Drag(0, 0, -1);
            World.Run("wait 1.1");
            Tap(Tower());
            // While the popup is open, the range circle sits on the tapped tower.
            Assert.Equal(Tower().transform.position, GameObject.Find("TowerRange(Clone)").transform.position);
            Assert.Contains("Gatling: Rapid fire gun", World.Run(Panel + "Info", "show Canvas/UpgradeTowerPopup/TowerInformation"));
            World.Run("click Canvas/UpgradeTowerPopup/TowerInformation/Close");
            Assert.Contains("no active object", World.Run("show Canvas/UpgradeTowerPopup/TowerInformation"));
            World.Run("move 0 2", "click Canvas/Money", "wait 0.1");
            Assert.False(UpgradeTowerPopupController.Current.isOpen);
            // After tapping outside, the popup is closed and the circle no longer sits on the
            // tower.
            Assert.NotEqual(Tower().transform.position, GameObject.Find("TowerRange(Clone)").transform.position);
        }

        [Fact]
        public void TheRangeCircleShowsTheTappedTowersRange()
        {
            Battle(1, 0, 2, 7);
            Drag(0, 0, -1);
            Drag(1, 1.5f, -1);
            World.Run("wait 1.1");
            Tap(GameData.Instance.ListActiveTower[0]);
            Assert.Equal(2.2f, RangeRadius(), 3);
            Tap(GameData.Instance.ListActiveTower[1]);
            // The two tower types draw different range radii, 2.2 and 2.5.
            Assert.Equal(2.5f, RangeRadius(), 3);
        }

        [Fact]
        public void TheTowersPlaceDeniedAndUpgradeSoundsPlayOnceEachAndAtVolumeZeroWithSoundOff()
        {
            Battle(1, 0, 2, 7);
            Drag(0, 0, -1);
            // Each sound is expected on exactly one source, at volume 1.
            Assert.Equal(1, Playing("sfx_tower_place", "1"));
            Drag(0, -4.5f, -2.3f);
            Assert.Equal(1, Playing("sfx_tower_denied", "1"));
            World.Run("wait 1.1");
            Tap(Tower());
            World.Run(Panel + "Upgrade", Panel + "Upgrade");
            Assert.Equal(1, Playing("sfx_tower_upgrade", "1"));
            World.Run("move 0 2", "click Canvas/Setting", "wait 1", "click Canvas/Popups/SettingPopup(Clone)/Group/Normal/Sound",
                "click Canvas/Popups/SettingPopup(Clone)/Group/Normal/Resume", "wait 1.5");
            Drag(0, 1.5f, -1);
            // With sound turned off in the settings, the place sound still plays, but at volume 0.
            Assert.Equal(1, Playing("sfx_tower_place", "0"));
        }
    }
}
