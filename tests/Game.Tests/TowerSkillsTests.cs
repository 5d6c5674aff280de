// Tower skills (issue 12's jobs): the ultimate branches' skills with their table values, and hellfire.
using System.Linq;
using Gameplay;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class TowerSkillsTests
    {
        /// <summary>A battle with one tower dragged from the bar and built, then upgraded through its popup to the given level:
        /// the upgrade button up to level 2, then the ultimate branch (the second one unlocked by the TEST panel), with the UI test's money.</summary>
        static TowerModel Built(int id, int level, float x = 0, float y = -1.5f)
        {
            TowersTests.Battle(level == 4 ? new[] { "UiTest", "UnlockUlti2" } : new[] { "UiTest" }, 1, id, 13, 7);
            World.Run("click Canvas/UITest/GetMoreMoney");
            TowersTests.Drag(0, x, y);
            World.Run("wait 1.1");
            for (int next = 1; next <= level; next++)
                if (next < 3 || next == level) Confirm(next < 3 ? "Upgrade" : "Ultimate" + (next - 2));
            World.Run("wait 1.6");
            return GameData.Instance.ListActiveTower.Single();
        }

        /// <summary>Taps the battle's only tower and clicks a button of its popup twice (the first click shows or asks, the
        /// second confirms), then waits for an upgraded tower to be built.</summary>
        internal static void Confirm(string button)
        {
            TowersTests.Tap(GameData.Instance.ListActiveTower.Single());
            World.Run(TowersTests.Panel + button, TowersTests.Panel + button, "wait 1.6");
        }

        static bool Has(EnemyModel enemy, string key, out float value) { return enemy.BuffsHolder.TryGetBuffValue(key, out value); }

        [Fact]
        public void TheBlastersFirstUltimateSetsItsTargetOnFireWithItsTableValues()
        {
            TowerModel tower = Built(5, 3);
            EnemyModel brute = TowersTests.Put(3, 0, 18f);
            World.Run("wait 3");
            Assert.True(Has(brute, "Burning", out float burning));
            Assert.Equal(10f, burning);
            Assert.Contains("EffectBurning", World.Run("show"));
            Assert.Equal(3, tower.Level);
        }

        [Fact]
        public void TheMortarsSecondUltimateBurnsEveryEnemyItsShellReaches()
        {
            Built(7, 4);
            EnemyModel first = TowersTests.Put(3, 0, 18.2f), second = TowersTests.Put(3, 0, 18f);
            World.Run("wait 3");
            Assert.True(Has(first, "Burning", out float burning) && Has(second, "Burning", out _));
            Assert.Equal(15f, burning);

            // The flames and the glow last the burn's 3 s.
            EnemyModel third = TowersTests.Put(3, 0, 18f);
            EnemySkillsTests.Until(() => Has(third, "Burning", out _), 5);
            World.Run("wait 2.5");
            Assert.Contains("EffectBurning(Clone)  [SpriteRenderer", World.Run("show"));
            Assert.Equal(2f, third.GetComponent<Renderer>().material.GetFloat("_Brightness"));
        }

        [Fact]
        public void TheTeslasSecondUltimateSometimesSlowsAndClearsTheTargetsBuffs()
        {
            Built(4, 4);
            EnemyModel brute = TowersTests.Put(3, 0, 18f);
            brute.BuffsHolder.AddBuff("PerfectDefense", new Buff(true, 10, 60), BuffStackLogic.ChooseMax, BuffStackLogic.ChooseMax);
            for (int i = 0; i < 30 && Has(brute, "PerfectDefense", out _); i++) World.Run("wait 0.5");
            Assert.False(Has(brute, "PerfectDefense", out _));
            Assert.True(Has(brute, BuffConstants.SlowCommon, out _));
            Assert.Contains("EffectElectricClearBuff", World.Run("show"));
        }

        [Fact]
        public void TheFrostsSecondUltimateFiresAFreezeArrowOnceItsCooldownIsOver()
        {
            Built(1, 4);
            TowersTests.Put(3, 0, 18f);
            Assert.DoesNotContain("FreezeFx", World.Run("wait 2", "show"));
            Assert.Contains("FreezeFx", World.Run("wait 7", "show"));
        }

        /// <summary>A restart takes back the shots in flight with the rest: a gatling's bullet reused from its pool, the frost's
        /// first freeze arrow and its second one, reused.</summary>
        [Theory]
        [InlineData(0, 0, 0, 5.2f)]
        [InlineData(1, 4, 0, 4.95f)]
        [InlineData(1, 4, 8, 5.45f)]
        public void ARestartTakesBackTheShotsInFlight(int id, int level, float secondEnemyAfter, float restartAfter)
        {
            Built(id, level);
            TowersTests.Put(3, 0, 18f);
            if (secondEnemyAfter > 0)
            {
                World.Run("wait " + secondEnemyAfter);
                TowersTests.Put(3, 0, 18f);
            }
            int flying = -1;
            GameplayManager.Instance.OnReloadEvent += () => flying = Object.FindObjectsOfType<BulletModel>().Length;
            string popup = "click Canvas/Popups/SettingPopup(Clone)/Group/";
            string errors = World.Errors(() => World.Run("wait " + restartAfter, "click Canvas/Setting", "wait 1", popup + "Normal/Restart", popup + "Confirm/Yes", "wait 1"));
            Assert.Empty(errors);
            Assert.Equal(0, flying);
        }

        [Fact]
        public void TheFrostsFreezeArrowHoldsItsEnemyForItsTimeThenLetsItWalkOnUnlikeItsFirstUltimate()
        {
            foreach (int level in new[] { 3, 4 })
            {
                Built(1, level);
                EnemyModel brute = TowersTests.Put(3, 0, 18f);
                Vector3[] path = Enumerable.Range(0, 40).Select(_ => { World.Run("wait 0.25"); return brute.transform.position; }).ToArray();
                int still = path.Zip(path.Skip(1), (a, b) => a == b).Count(same => same);
                Assert.InRange(still, level == 4 ? 7 : 0, level == 4 ? 8 : 0);   // the arrow holds it for 2 s (8 steps of 0.25 s)
                Assert.NotEqual(path[38], path[39]);
            }
        }

        [Fact]
        public void TheRepairTowerClearsItsNeighboursNegativeBuffsOnItsReload()
        {
            TowerModel gatling = Built(0, 0);
            TowersTests.Drag(1, 1.2f, -1.5f);
            World.Run("wait 1.1");
            gatling.BuffsHolder.AddBuff("DamageDecrementCommon", new Buff(false, 50, 60), BuffStackLogic.ChooseMax, BuffStackLogic.ChooseMax);
            Assert.Equal(7, gatling.DamageRound);   // 12 less half, plus the 10% of its link to the repair tower
            World.Run("wait 3.1");
            Assert.Equal(13, gatling.DamageRound);

            // After its hellfire the repair tower goes back to its own reload.
            TowerModel repair = GameData.Instance.ListActiveTower.Single(t => t != gatling);
            World.Run("wait 17");
            TowersTests.Hellfire(repair);
            Assert.True(repair.isUsingHellFire);
            World.Run("wait 5.1");
            Assert.False(repair.isUsingHellFire);
            gatling.BuffsHolder.AddBuff("DamageDecrementCommon", new Buff(false, 50, 60), BuffStackLogic.ChooseMax, BuffStackLogic.ChooseMax);
            World.Run("wait 3.1");
            Assert.Equal(13, gatling.DamageRound);
        }

        [Fact]
        public void HellfireStartsFromThePopupWhenChargedWithItsSoundAndMarkerUsesItsReloadAndDamageThenRecharges()
        {
            TowerModel tower = Built(0, 0);
            string popup = World.Run("click " + tower.name, "move 4.5 -1", "click Canvas/UpgradeTowerPopup/Panel/Hellfire", "show Canvas/UpgradeTowerPopup/Panel/Hellfire");
            Assert.DoesNotContain("Ready", popup);
            Assert.False(tower.isUsingHellFire);
            Assert.Contains("no active object", World.Run("show " + tower.name + "/Hellfire"));
            World.Run("move 0 2", "click Canvas/Money", "wait 19");
            popup = World.Run("click " + tower.name, "move 4.5 -1", "show Canvas/UpgradeTowerPopup/Panel/Hellfire");
            Assert.Contains("Ready", popup);
            SpriteRenderer marker = tower.transform.Find("Hellfire/Mark").GetComponent<SpriteRenderer>();
            Assert.True(marker.gameObject.activeInHierarchy);
            Assert.Equal(Color.green, marker.color);
            World.Run("click Canvas/UpgradeTowerPopup/Panel/Hellfire");
            Assert.True(tower.isUsingHellFire);
            Assert.Equal(Color.red, marker.color);
            Assert.Contains("sfx_tower_hellfire  [AudioSource isPlaying=True volume=1]", World.Run("show SoundFxManager"));
            Assert.Equal(200, tower.Reload);
            Assert.Equal(18, tower.DamageRound);
            World.Run("wait 5");
            Assert.False(tower.isUsingHellFire);
            Assert.Equal(12, tower.DamageRound);
            Assert.False(marker.gameObject.activeInHierarchy);
            Assert.InRange(tower.HellFirePercent, 0f, 5f);
        }
    }
}
