// The special weapons in battle (issue 14's jobs): charging, dropping each weapon on the map, cancelling, quests and analytics.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using GALDETRO.Core;
using GALDETRO.Core.Architecture;
using GALDETRO.Core.PlayerData;
using Gameplay;
using Middle;
using Parameter;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Each test builds a battle on the second map with one special weapon, drives it with
    /// World.Run clicks and waits, and reads the weapon's UI from a text dump of Canvas/Weapon.
    /// </summary>
    public class WeaponsTests
    {
        /// <summary>A battle on the second map with the weapon chosen (as BattleTests starts one), its first wave started.</summary>
        static void Battle(SpecialWeaponType weapon, bool start = true, Action before = null)
        {
            World.Start();
            // before runs after World.Start and before the scene loads, so any change it makes to
            // upgrades, buffs or the date is in place when the battle starts.
            before?.Invoke();
            World.Run("wait 0.1");
            // Map index 1 is the second map; towers 0 to 3 are selected, and the weapon's enum
            // value is used as its id.
            GameData.Instance.MapID = 1;
            GameData.Instance.BattleLevel = BattleLevel.Normal;
            GameData.Instance.towerIdsSelected = new List<int> { 0, 1, 2, 3 };
            GameData.Instance.WeaponId = (int)weapon;
            Config.Instance.currentMapLevelSelected = 1;
            GameApplication.Instance.LoadScene(GameApplication.GameplaySceneName);
            World.Run("wait 1");
            // With start false no wave begins, which lets a test check that the weapon does not
            // charge before the first wave.
            if (start) World.Run("click GameplayManager/Map_1(Clone)/StartWaveButtons/Button0");
        }

        static EnemyModel Put(int id, int gate, float secondsToEnd)
        {
            float speed = EnemyParameterManager.Instance.GetEnemyParameter(id, 0).speed;
            // The full travel time of the gate's first line is its length over the speed. Passing
            // that minus secondsToEnd places the enemy with secondsToEnd left to go.
            SpawnEnemy.Current.SpawnAdditionEnemy(id, LineManager.Current.GetLine(gate, 0).Length / speed - secondsToEnd, speed, gate, 0);
            // The enemy just spawned is the last one in the active list.
            return GameData.Instance.listActiveEnemy.Last();
        }

        /// <summary>
        /// Line endings become "\n" so the multi-line Contains checks match.
        /// </summary>
        static string Weapon() { return World.Run("show Canvas/Weapon").Replace("\r", ""); }

        /// <summary>Selects the weapon, presses on the map, drags to the point and lets go.</summary>
        static void Drop(Vector3 at)
        {
            // The coordinates are formatted with the invariant culture so a decimal comma never
            // reaches the move command.
            World.Run("click Canvas/Weapon", "press GameplayManager/Map_1(Clone)/Background",
                FormattableString.Invariant($"move {at.x} {at.y}"), "wait 0.1", "release");
        }

        [Fact]
        public void TheWeaponChargesOnceTheBattleStartsShowsItsPercentAndTheUpgradeCutsItsCooldown()
        {
            Battle(SpecialWeaponType.GravityField, false, () =>
            {
                // Tier 2's second option is set to level 3, and RefreshBuff recomputes the buff
                // from that progress before the battle reads it.
                UserDataScriptableObject.Instance.GlobalUpgradeProgress.Data.Tiers[1].Option2Level = 3;   // 30% faster
                GlobalBuff.Instance.RefreshBuff();
            });
            // No wave has started yet, so five seconds give no charge.
            World.Run("wait 5");
            Assert.Contains("Percent  [Text text=0%]", Weapon());

            World.Run("click GameplayManager/Map_1(Clone)/StartWaveButtons/Button0", "wait 15.75");
            // Half of 31.5 seconds is 15.75, hence 50%.
            Assert.Contains("Percent  [Text text=50%]", Weapon());   // 45 s cut to 31.5 s
            Assert.Contains("Icon  [Image sprite=weapon_2", Weapon());
            // Only the land mine shows a mine count.
            Assert.DoesNotContain("Mines", Weapon());
        }

        [Fact]
        public void LandMinesChargeOneByOneUpToThreeAndEachDropLaysOne()
        {
            Battle(SpecialWeaponType.LandMine);
            // Half a mine after 7.5 seconds, so one mine takes 15.
            World.Run("wait 7.5");
            Assert.Contains("Count  [Text text=0]\n  Percent  [Text text=50%]", Weapon());
            // With no mine charged, clicking the weapon does not start a drag.
            World.Run("click Canvas/Weapon");
            Assert.False(GameData.Instance.IsMovingSpecialWeapon);   // no mine yet
            // Sixty more seconds would make four mines, but the count stops at 3.
            World.Run("wait 60");
            Assert.Contains("Count  [Text text=3]\n  Percent  [Text text=100%]", Weapon());

            Drop(new Vector3(-4f, -3f));
            // One drop uses one mine and ends the drag.
            Assert.Contains("Count  [Text text=2]", Weapon());
            Assert.False(GameData.Instance.IsMovingSpecialWeapon);
            Assert.Equal(new Vector3(-4f, -3f), GameObject.Find("Pools/Mines/Mine(Clone)").transform.position);
        }

        [Fact]
        public void TheAtomicBombDamagesTheEnemiesInItsAreaAfterItsDelayAndTheWeaponRecharges()
        {
            Battle(SpecialWeaponType.AtomicBomb);
            World.Run("wait 60");
            Assert.Contains("Percent  [Text text=100%]", Weapon());
            // Two enemies of id 7 with 800 health, one on each gate, 60 seconds from the end; only
            // the one on gate 0 is under the drop.
            EnemyModel near = Put(7, 0, 60f), far = Put(7, 1, 60f);
            Drop(near.transform.position);
            // The damage waits for the bomb's delay, while the charge resets at once.
            Assert.Equal(800f, near.HealthController.CurrentHealth);
            Assert.Contains("Percent  [Text text=0%]", Weapon());

            World.Run("wait 1.1");
            // After 1.1 seconds the enemy under the bomb has lost 500 health, while the one on the
            // other gate keeps all 800.
            Assert.Equal(300f, near.HealthController.CurrentHealth);
            Assert.Equal(800f, far.HealthController.CurrentHealth);
            // Kept so the test can check later that this same pooled object is reused.
            GameObject explosion = GameObject.Find("Pools/SpecialWeaponEffects/AtomicExplosion(Clone)");
            Assert.Contains("no active object", World.Run("show AtomicBomb(Clone)"));
            World.Run("wait 5.5");
            // 1.1 + 5.5 = 6.6 seconds have passed since the drop, and 6.6 of a 60 second charge is
            // 11%.
            Assert.Contains("Percent  [Text text=11%]", Weapon());
            Assert.False(explosion.activeSelf);

            // After a restart the next drop shows the same explosion; a restart while it shows hides it at once, and its
            // pending return does not list it twice.
            const string popup = "click Canvas/Popups/SettingPopup(Clone)/Group/";
            // Opens settings, restarts, confirms and waits for the new battle.
            string[] restart = { "click Canvas/Setting", "wait 1", popup + "Normal/Restart", popup + "Confirm/Yes", "wait 0.7" };
            // After the restart the wave is started again and the weapon is charged anew before
            // the next drop.
            World.Run(restart.Concat(new[] { "wait 2.3", "click GameplayManager/Map_1(Clone)/StartWaveButtons/Button0", "wait 60" }).ToArray());
            Drop(Vector3.zero);
            World.Run("wait 1.1");
            // The same explosion object shows for the new drop.
            Assert.True(explosion.activeSelf);
            World.Run(restart);
            // A restart while the explosion shows hides it at once.
            Assert.False(explosion.activeSelf);
            World.Run("wait 1");
            // Single fails on a duplicate, so this shows the pool holds that one object exactly
            // once.
            Assert.Same(explosion, SpawnSpecialWeaponEffectController.Instance.poolEffectExplosion.Single().gameObject);
        }

        [Fact]
        public void ALandMineExplodesUnderAGroundEnemyThatReachesItButNotUnderAFlyingOne()
        {
            Battle(SpecialWeaponType.LandMine);
            // Fifteen seconds charge one mine.
            World.Run("wait 15");
            EnemyModel drone = Put(4, 0, 30f);
            // The mine is laid 1.5 units from enemy 4's position on its path.
            Drop(drone.transform.position + new Vector3(1.5f, 0f));
            World.Run("wait 2");
            // The flying enemy has passed over the mine: its 120 health is untouched and the mine
            // stays.
            Assert.Equal(120f, drone.HealthController.CurrentHealth);
            Assert.NotNull(GameObject.Find("Pools/Mines/Mine(Clone)"));

            // Two ground enemies of id 7, 40 seconds from the end; the one on gate 0 reaches the
            // mine.
            EnemyModel tank = Put(7, 0, 40f), other = Put(7, 1, 40f);
            World.Run("wait 4");
            // The mine takes 200 of the tank's 800 health and leaves the enemy on gate 1 alone.
            Assert.Equal(600f, tank.HealthController.CurrentHealth);
            Assert.Equal(800f, other.HealthController.CurrentHealth);
            Assert.Null(GameObject.Find("Pools/Mines/Mine(Clone)"));
            // The mine's explosion effect has gone back to the pool and is the only object in it.
            Assert.Equal("MineExplosion(Clone)", SpawnSpecialWeaponEffectController.Instance.poolEffectExplosion.Single().name);   // shown, then back
        }

        [Fact]
        public void TheGravityFieldSlowsTheEnemiesInsideForItsTime()
        {
            Battle(SpecialWeaponType.GravityField);
            // The field is charged within 45 seconds.
            World.Run("wait 45");
            EnemyModel inside = Put(7, 0, 60f), outside = Put(7, 1, 60f);
            Drop(inside.transform.position);
            World.Run("wait 0.5");
            // Inside the field the speed drops from 0.6 to 0.3, half of it.
            Assert.Equal(0.3f, inside.MovementController.Speed, 3);
            Assert.Equal(0.6f, outside.MovementController.Speed, 3);
            Assert.NotNull(GameObject.Find("GravityField(Clone)"));
            World.Run("wait 5");
            // Five seconds later the field is gone and the speed is back to 0.6.
            Assert.Null(GameObject.Find("GravityField(Clone)"));
            Assert.Equal(0.6f, inside.MovementController.Speed, 3);
        }

        [Fact]
        public void TheNeutralizingDeviceTakesThePositiveBuffsAndStopsTheSkillsOfEnemiesInItsArea()
        {
            Battle(SpecialWeaponType.NeutralizingDevice);
            // The device is charged within 51 seconds.
            World.Run("wait 51");
            EnemyModel inside = Put(7, 0, 60f), outside = Put(7, 1, 60f);
            LogicEnemySkillHaste haste = inside.gameObject.AddComponent<LogicEnemySkillHaste>();
            // The haste skill is added disabled, so its own update never runs and only the device
            // can change its cooldown.
            haste.enabled = false;
            foreach (EnemyModel enemy in new[] { inside, outside })
            {
                // PerfectDefense is built with true and Freeze with false, on both enemies; only
                // PerfectDefense on the enemy inside is taken away.
                enemy.BuffsHolder.AddBuff("PerfectDefense", new Buff(true, 50, 100), BuffStackLogic.ChooseMax, BuffStackLogic.ChooseMax);
                enemy.BuffsHolder.AddBuff(BuffConstants.Freeze, new Buff(false, 100, 100), BuffStackLogic.ChooseMax, BuffStackLogic.ChooseMax);
            }
            // Errors are collected during the drop and the three seconds after it.
            string errors = World.Errors(() =>
            {
                Drop(inside.transform.position);
                World.Run("wait 3");
            });

            Assert.Empty(errors);
            Assert.False(inside.BuffsHolder.ContainsBuffKey("PerfectDefense"));
            Assert.True(outside.BuffsHolder.ContainsBuffKey("PerfectDefense") && inside.BuffsHolder.ContainsBuffKey(BuffConstants.Freeze));
            // The skill's private cooldown timer is read by reflection; it reads 5 after the
            // device has acted on it.
            Assert.Equal(5f, (float)typeof(LogicEnemySkillHaste).GetField("coolDownTimeTracking", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(haste));
            // About three seconds into the recharge that starts at the drop.
            Assert.Contains("Percent  [Text text=6%]", Weapon());
        }

        [Fact]
        public void CancellingTheSelectionKeepsTheChargeAndAPressOnTheMapThenDoesNothing()
        {
            Battle(SpecialWeaponType.AtomicBomb);
            // Selecting a charged weapon switches its button to Cancel.
            World.Run("wait 60", "click Canvas/Weapon");
            Assert.Contains("Cancel", Weapon());
            Assert.Equal(MouseWeaponStatus.SelectedWeapon, GameData.Instance.mouseWeaponStatus);

            // The second click cancels the selection, so the press, move and release on the map
            // that follow do nothing.
            World.Run("click Canvas/Weapon", "press GameplayManager/Map_1(Clone)/Background", "move -1.5 -1", "wait 0.1", "release", "wait 2");
            Assert.DoesNotContain("Cancel", Weapon());
            Assert.Contains("Percent  [Text text=100%]", Weapon());
            Assert.False(GameData.Instance.IsMovingSpecialWeapon);
            // No bomb was dropped, so no explosion shows.
            Assert.Null(GameObject.Find("Pools/SpecialWeaponEffects/AtomicExplosion(Clone)"));
        }

        /// <summary>As if a day passed (as ServicesTests does): today's daily quests become day 1's, among them "Gunner".</summary>
        static void NextDay()
        {
            IPlayerDataManager player = PlayerDataManager.Instance;
            FieldInfo ticks = typeof(DailyProgressData).GetField("lastDateTicks", BindingFlags.Instance | BindingFlags.NonPublic);
            // Moves the private last date of the daily progress back one day and saves it.
            ticks.SetValue(player.DailyQuestProgress.Data, player.DailyQuestProgress.Data.LastDateTicks - TimeSpan.TicksPerDay);
            player.DailyQuestProgress.SaveData();
            ApplicationServices service = MonoBehaviourSingleton<ApplicationEntry>.Instance.Service;
            FieldInfo seen = typeof(DateChangeDetector).GetField("lastDate", BindingFlags.Instance | BindingFlags.NonPublic);
            // The detector's private last date is moved back too, and the short wait lets it
            // notice the change.
            seen.SetValue(service.DateChangeDetector, ((DateTime)seen.GetValue(service.DateChangeDetector)).AddDays(-1));
            World.Run("wait 0.1");
        }

        [Fact]
        public void UsesAreSentToAnalyticsAndCountedForTheQuestsAtTheEndOfTheBattle()
        {
            // NextDay runs before the battle loads, so the new day's quests are in place.
            Battle(SpecialWeaponType.GravityField, true, NextDay);
            IQuest gunner = MonoBehaviourSingleton<ApplicationEntry>.Instance.Service.DailyQuest.CurrentQuests.Single(q => q.QuestName == "Gunner");
            TextWriter old = Console.Out;
            StringWriter log = new StringWriter();
            // Console output is captured to read the analytics log; finally puts the old writer
            // back even if the run throws.
            Console.SetOut(log);
            try { World.Run("wait 45"); Drop(Vector3.zero); }
            finally { Console.SetOut(old); }
            // The use is logged right away, but the quest does not count it yet.
            Assert.Contains("[Analytics] event: Weapon / Use / Weapon_2 / 1", log.ToString());
            Assert.Equal(0, gunner.CriterionValue);

            // Enemy 15 is put 0.3 seconds from the end; once the end game video popup is skipped,
            // the game is over.
            Put(15, 0, 0.3f);
            World.Run("wait 1", "click PopupCanvas/VideoPopups/EndGameVideoPopup(Clone)/Skip", "wait 2");
            Assert.True(GameData.Instance.IsGameOver);
            // Only at the end of the battle does the quest count the one use.
            Assert.Equal(1, gunner.CriterionValue);
        }
    }
}
