// Endless mode and the battle's reports to quests and analytics (issue 15's jobs).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GALDETRO.Core;
using Gameplay;
using Middle;
using Parameter;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Drives endless and campaign battles through World.Run commands, then checks wave looping,
    /// enemy health growth, the endless result popup, quest criterion values and the analytics
    /// lines the game prints to the console. Each test starts with Start or Battle, which start the
    /// world twice, turn on the UiTest panel and load the gameplay scene with mode, map, level and
    /// towers set beforehand in GameData and Config. Put, KillAll and Quest act on the running
    /// battle's singletons, so they are called only after a battle is loaded. Out swaps Console.Out
    /// for a StringWriter while an action runs, and Log uses it to capture what a batch of commands
    /// prints.
    /// </summary>
    public class EndlessTests
    {
        /// <summary>
        /// NextWave is a whole command for the test panel's next-wave button; Result is only a path
        /// prefix, so callers put "show " or "click " before it and a child name such as Continue
        /// or Star0 after it.
        /// </summary>
        const string NextWave = "click Canvas/UITest/NextWave", Result = "Canvas/Popups/EndlessResultPopup(Clone)/";

        /// <summary>World.Start twice: closing a previous test's battle runs OnDestroy handlers (TutorialUpgradeTower's) that
        /// make a new GameplayManager, and with it an EndlessModeManager, after the game state was forgotten. Then UiTest on.</summary>
        static void Start() { World.Start(); World.Start(); BattleTests.TestPanel("UiTest"); }

        /// <summary>Starts a battle as the world map's start button does, in endless mode or not.</summary>
        static void Battle(int map, bool endless, BattleLevel level = BattleLevel.Normal)
        {
            Start();
            // The short wait comes before the mode is picked, after the double World.Start and the
            // test panel are set up.
            World.Run("wait 0.1");
            // The mode, map, level and towers are all written before LoadScene, so the gameplay
            // scene is built from this test's choices rather than from earlier state.
            if (endless) ModeManager.Instance.Mode_Endless(); else ModeManager.Instance.Mode_Campaign();
            GameData.Instance.MapID = map;
            GameData.Instance.BattleLevel = level;
            // Tower ids 0 to 3 form the loadout whatever a save slot held.
            GameData.Instance.towerIdsSelected = new List<int> { 0, 1, 2, 3 };
            Config.Instance.currentMapLevelSelected = map;
            GameApplication.Instance.LoadScene(GameApplication.GameplaySceneName);
            // One second lets the new scene get through its start-up frames before the test acts
            // on it.
            World.Run("wait 1");
        }

        /// <summary>In the world map's endless menu, as a first-time player: a mission's start button, the level, the Gatling
        /// and the atomic bomb, then Start.</summary>
        internal static void FromTheEndlessMenu(int mission, string level = "Normal")
        {
            // A click-command prefix for the map-level popup's children.
            const string popup = "click UIRoot/MapLevel(Clone)/";
            // The mission's Start opens the popup; after a second the level, the Gatling and the
            // atomic bomb are picked, then Start, and two seconds let the battle scene load.
            World.Run("click UIRoot/EndlessMenu(Clone)/Endless" + mission + "/Start", "wait 1", popup + "Levels/" + level,
                popup + "Loadout/Towers/Gatling", popup + "Loadout/Weapons/AtomicBomb", "wait 1", popup + "Start", "wait 2");
        }

        static EnemyModel Put(int id, int gate, float secondsToEnd)
        {
            // Speed comes from the level-0 parameters and is passed on to the spawn, so the
            // distance and the time left agree.
            float speed = EnemyParameterManager.Instance.GetEnemyParameter(id, 0).speed;
            // Path length over speed is the full travel time; e.g. a length of 20 at speed 2 is 10
            // s, and secondsToEnd 0.3 makes 9.7, so the enemy reaches the end 0.3 s later, which
            // the defeat tests use.
            SpawnEnemy.Current.SpawnAdditionEnemy(id, LineManager.Current.GetLine(gate, 0).Length / speed - secondsToEnd, speed, gate, 0);
            return GameData.Instance.listActiveEnemy.Last();
        }

        static int KillAll()
        {
            // The list is copied first, so enemies leaving it as they die don't disturb the loop.
            EnemyModel[] enemies = GameData.Instance.listActiveEnemy.ToArray();
            // A million as both damage values is far above any health these tests meet.
            foreach (EnemyModel enemy in enemies) enemy.ProcessDamage("SlowCommon", 1000000, 1000000, 0, 0);
            // The count of enemies hit is what callers use as the number of kills.
            return enemies.Length;
        }

        /// <summary>What the game prints (the analytics and leaderboard stand-ins log there) while the action or commands run.</summary>
        static string Out(Action action)
        {
            TextWriter old = Console.Out;
            StringWriter log = new StringWriter();
            Console.SetOut(log);
            // The finally restores the old writer even if the action throws, so later output isn't
            // captured by a dead StringWriter.
            try { action(); }
            finally { Console.SetOut(old); }
            return log.ToString();
        }

        /// <summary>
        /// Runs the commands and returns only what they printed, not what World.Run returns.
        /// </summary>
        static string Log(params string[] lines) { return Out(() => World.Run(lines)); }

        /// <summary>A quest registered with the quest updater, as the daily quests and achievements are.</summary>
        static IQuest Quest(QuestCriterion criterion, int variation)
        {
            QuestScriptableObject quest = ScriptableObject.CreateInstance<QuestScriptableObject>();
            // The fields are given as name and value pairs; 1000 is the value the quest needs.
            Host.Build.Set(quest, "criterion", criterion, "criterionVariation", variation, "requiredCriterionValue", 1000f);
            // Registering makes the updater feed this quest's CriterionValue during the battle.
            ApplicationEntry.Instance.Service.QuestUpdater.Register(quest);
            return quest;
        }

        [Fact]
        public void TheEndlessMenuStartsABattleWhoseWavesLoopWithStrongerEnemies()
        {
            Start();
            // Slot 0 is read and map 9's status set before the world map loads, so the map is
            // built from them.
            Data.ReadWriteData.Instance.ReadSlotData(0);
            UserData.Instance.SetMapStatus(9, 3);
            Engine.LoadSceneNow("worldmap");
            World.Run("wait 1", "click UIRoot/MainMenu(Clone)/Endless", "wait 1");
            FromTheEndlessMenu(1);
            Assert.Contains("ENDLESS MISSION 01", World.Run("show Canvas/Mission"));
            // Endless mission 1 reports 4 waves in total.
            Assert.Equal(4, GameData.Instance.TotalWave);

            // Four next-wave clicks, then 3.5 s for the last wave's enemies to appear before
            // KillAll.
            World.Run(NextWave, NextWave, NextWave, NextWave, "wait 3.5");
            KillAll();
            Assert.Contains("WAVE 4", World.Run("show Canvas/Wave"));
            Assert.Equal(0, EndlessModeManager.Instance.loopAmount);
            // The wave after wave 4 starts the first loop, and its newest enemy has 120 health.
            World.Run(NextWave);
            Assert.Equal(120f, GameData.Instance.listActiveEnemy.Last().HealthController.CurrentHealth);
            Assert.Equal(1, EndlessModeManager.Instance.loopAmount);
            World.Run("wait 3.5", NextWave, "wait 3.5");
            KillAll();
            World.Run(NextWave);
            Assert.Contains("WAVE 7", World.Run("show Canvas/Wave"));
            // At wave 7 the loop count is 2 and the newest enemy has 160 health, 40 more than in
            // loop 1.
            Assert.Equal(2, EndlessModeManager.Instance.loopAmount);
            Assert.Equal(160f, GameData.Instance.listActiveEnemy.Last().HealthController.CurrentHealth);
            Assert.Equal(3, GameData.Instance.CurrentWaveEndless);
        }

        [Fact]
        public void TheStartButtonsFollowTheLoopAndARestartBeginsBeforeItAgain()
        {
            Battle(21, true);
            const string button = "click GameplayManager/Map_21(Clone)/StartWaveButtons/Button0";
            // Each click of the start-wave button is followed by 4 s, six times over.
            for (int i = 0; i < 6; i++) World.Run(button, "wait 4");
            Assert.Equal(6, GameData.Instance.TotalWavesPassed);
            Assert.True(EndlessModeManager.Instance.IsLastEnemyInNormalWave);
            // After the six waves the button shows text containing "Time".
            Assert.Contains("Time", World.Run("show GameplayManager/Map_21(Clone)/StartWaveButtons/Button0"));

            // Reloading the scene resets the loop count and the last-enemy flag, and the endless
            // wave index is back at 2.
            GameApplication.Instance.ReloadCurrentScene();
            World.Run("wait 2");
            Assert.Equal(0, EndlessModeManager.Instance.loopAmount);
            Assert.False(EndlessModeManager.Instance.IsLastEnemyInNormalWave);
            Assert.Equal(2, GameData.Instance.CurrentWaveEndless);
        }

        [Fact]
        public void AnEndlessDefeatShowsWavesKillsAndStarsAndReturnsToTheWorldMap()
        {
            Battle(20, true, BattleLevel.Hard);
            int diamonds = Config.Instance.NumberDiamond;
            // Three waves on Hard, then KillAll counts the kills the result popup must show.
            World.Run(NextWave, NextWave, NextWave, "wait 1");
            int kills = KillAll();
            GameData.Instance.ColectedDiamonds = 4;
            // Enemy 15 with 0.3 s to its end reaches it within the next second, ending the battle
            // in defeat.
            Put(15, 0, 0.3f);
            string log = Log("wait 1");
            Assert.Contains("[Analytics] event: EndlessMode / Endless Map 1 / Hard / 1", log);
            // The 4 collected diamonds are banked at once when the battle ends.
            Assert.Equal(diamonds + 4, Config.Instance.NumberDiamond);

            // Eight seconds let the result popup appear.
            World.Run("wait 8");
            string shown = World.Run("show " + Result);
            Assert.Contains("Waves  [Text text=3]", shown);
            Assert.Contains("Enemies  [Text text=" + kills + "]", shown);
            Assert.Contains("Gems  [Text text=4]", shown);
            // The five stars are checked by z position: the first three at 0, the last two at -10.
            Assert.Equal(new[] { 0f, 0f, 0f, -10f, -10f }, Enumerable.Range(0, 5).Select(i => GameObject.Find(Result + "Star" + i).transform.localPosition.z));

            World.Run("click " + Result + "Continue", "wait 2");
            Assert.Equal("worldmap", World.Run("scene").Trim());
            // Continue leads to the world map and leaves "backtowmap" at 0, not the -1 default.
            Assert.Equal(0, PlayerPrefs.GetInt("backtowmap", -1));
        }

        [Fact]
        public void AtTheEndOfACampaignBattleTheQuestsGetItsKillsWinEarlyCallsStarsAndTowers()
        {
            Battle(1, false);
            // The expected values below follow this order: kills of enemy 1, the three beat-map
            // criteria, stars, then build, sell and ultimate of tower 2, then early starts within
            // 0, 10 and any seconds.
            IQuest[] quests = { Quest(QuestCriterion.KillEnemy_EnemyId, 1), Quest(QuestCriterion.BeatGame_MapId, 1),
                Quest(QuestCriterion.BeatGameInNormalMode_MapId, 1), Quest(QuestCriterion.BeatGameInHardMode_MapId, 1),
                Quest(QuestCriterion.GetStars, -1), Quest(QuestCriterion.Build_TowerId, 2), Quest(QuestCriterion.SellTower_TowerId, 2),
                Quest(QuestCriterion.UpgradeTowerToUltimate1_TowerId, 2), Quest(QuestCriterion.StartWaveEarly_WithinSeconds, 0),
                Quest(QuestCriterion.StartWaveEarly_WithinSeconds, 10), Quest(QuestCriterion.StartWaveEarly_WithinSeconds, -1) };
            World.Run("click Canvas/UITest/GetMoreMoney");
            // Tower 2 is dragged in twice: the first is sold at once; the second is upgraded
            // twice, made Ultimate1 and sold, giving 2 builds, 2 sales and 1 ultimate.
            foreach (string[] buttons in new[] { new[] { "Sell" }, new[] { "Upgrade", "Upgrade", "Ultimate1", "Sell" } })
            {
                TowersTests.Drag(2, 0, -1);
                World.Run("wait 1.1");
                foreach (string popupButton in buttons) TowerSkillsTests.Confirm(popupButton);
            }
            const string button = "click GameplayManager/Map_1(Clone)/StartWaveButtons/Button0";
            // Three wave starts, 6 s and then 10 s apart; the quests expect 2 early starts within
            // 10 seconds or any time, and 0 within 0.
            World.Run(button, "wait 6", button, "wait 10", button, "wait 10");
            // Enemy-1 kills are counted before KillAll removes the enemies.
            int trooperKills = GameData.Instance.listActiveEnemy.Count(e => e.Id == 1);
            int kills = KillAll();
            World.Run("wait 10");

            int stars = UserData.Instance.GetMapStatus(1) - MapStatus.ZeroStar;
            // The campaign map won on Normal counts once for beat-map and Normal, 0 for Hard.
            Assert.Equal(new float[] { trooperKills, 1, 1, 0, stars, 2, 2, 1, 0, 2, 2 }, quests.Select(q => q.CriterionValue));
            World.Run("click Canvas/Popups/EndGamePopup(Clone)/Continue", "wait 2", "click UIRoot/Missions", "wait 0.1");
            // The daily kill quest shows every enemy killed, against 30.
            Assert.Contains("Kill [#00ffffff]" + kills + "/30[-] enemies", World.Run("show UIRoot/Missions(Clone)/Missions/Daily/List"));
            // Achievement (2, 0) gets the same star count as the GetStars quest.
            Assert.Equal(stars, AchievementsDefinition.Instance.GetQuest(2, 0).CriterionValue);
        }

        [Fact]
        public void MapAnalyticsGetTheBattlesStartResultGemsAndReplay()
        {
            // Loading a Hard battle on map 1 already prints the Map / Start event.
            Assert.Contains("[Analytics] event: Map / Start / Map_01_Hard / 1", Out(() => Battle(1, false, BattleLevel.Hard)));
            GameData.Instance.ColectedDiamonds = 2;
            // The enemy at its end makes a defeat, which prints the defeat event and the 2
            // collected gems.
            Put(15, 0, 0.3f);
            string log = Log("wait 9");
            Assert.Contains("[Analytics] event: Map / defeat / Map_01_Hard / 1", log);
            Assert.Contains("[Analytics] event: Map / CollectedGems / Map_01_Hard / 2", log);
            // Restart from the end-game popup prints a Replay event.
            Assert.Contains("[Analytics] event: Map / Replay / Map_01_Hard / 1", Log("wait 6", "click Canvas/Popups/EndGamePopup(Clone)/Restart", "wait 2"));
        }
    }
}
