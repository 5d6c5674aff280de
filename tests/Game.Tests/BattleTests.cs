// The battle (issue 10's jobs): the gameplay scene, waves, enemies on their paths, lives and money, victory and defeat.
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
    /// These tests drive whole battles through World.Run, which takes script lines such as click,
    /// wait, show, key, press, move, pinch and scene, and returns what they print. The results are
    /// checked in GameData, UserData, Config and the printed object tree. Battle writes the chosen
    /// map, level and loadout into GameData and Config, then loads the gameplay scene. Put places
    /// an enemy a given time before the end of a gate's path, and Kill deals it overwhelming
    /// damage. Most tests begin with Battle, which calls World.Start unless told not to.
    /// </summary>
    public class BattleTests
    {
        /// <summary>Starts a battle as the world map's start button does (quicker than choosing it there): the slot read
        /// by the title, the map, level, towers and weapon chosen, then the gameplay scene.</summary>
        internal static void Battle(int map, BattleLevel level = BattleLevel.Normal, bool start = true)
        {
            // Passing start as false keeps the running world, so a caller can first flip other
            // test switches (as the bounty test does with ViewEnemyBlood) or chain a second battle
            // in the same test.
            if (start)
            {
                World.Start();
                TestPanel("UiTest");
            }
            World.Run("wait 0.1");
            GameData.Instance.MapID = map;
            GameData.Instance.BattleLevel = level;
            // This is the loadout the map popup would otherwise set: towers 0 to 3 and weapon 0.
            GameData.Instance.towerIdsSelected = new List<int> { 0, 1, 2, 3 };
            GameData.Instance.WeaponId = 0;
            // The selected map is held both in GameData and in Config, and both get the same id.
            Config.Instance.currentMapLevelSelected = map;
            GameApplication.Instance.LoadScene(GameApplication.GameplaySceneName);
            // One second lets the gameplay scene load and its map and HUD start before the caller
            // acts.
            World.Run("wait 1");
        }

        /// <summary>On the title, in the TEST panel: flips the named switches (UiTest: battles show the UITest buttons) and closes it.</summary>
        internal static void TestPanel(params string[] switches)
        {
            // For example, TestPanel("UiTest") opens the panel, clicks Canvas/TestPanel/UiTest,
            // then Canvas/TestPanel/Close.
            World.Run("wait 0.1", "click Canvas/StartScreen/Test");
            World.Run(switches.Select(s => "click Canvas/TestPanel/" + s).Append("click Canvas/TestPanel/Close").ToArray());
        }

        /// <summary>
        /// For map 2 and gate 1 this gives click
        /// GameplayManager/Map_2(Clone)/StartWaveButtons/Button1; the map is an instantiated
        /// prefab, hence the (Clone) suffix.
        /// </summary>
        internal static string Button(int gate) { return "click GameplayManager/Map_" + GameData.Instance.MapID + "(Clone)/StartWaveButtons/Button" + gate; }

        /// <summary>An enemy put on a gate's path the way bosses put their minions, some seconds before its end.</summary>
        internal static EnemyModel Put(int id, int gate, float secondsToEnd)
        {
            float speed = EnemyParameterManager.Instance.GetEnemyParameter(id, 0).speed;
            // The time already walked is the path length over the speed, minus secondsToEnd. For
            // example, a 12-unit path at speed 2 takes 6 s, so secondsToEnd 0.3 starts the enemy
            // at 5.7 s, 0.3 s from the end.
            SpawnEnemy.Current.SpawnAdditionEnemy(id, LineManager.Current.GetLine(gate, 0).Length / speed - secondsToEnd, speed, gate, 0);
            // This takes the newest enemy as the last of the active list, so it depends on
            // SpawnAdditionEnemy appending there.
            return GameData.Instance.listActiveEnemy.Last();
        }

        /// <summary>
        /// A damage of 100000 is far beyond any health these tests meet (an enemy of id 1 on Normal
        /// has 150), and the slow arguments of 0 add no slow.
        /// </summary>
        internal static void Kill(EnemyModel enemy) { enemy.ProcessDamage("SlowCommon", 100000, 100000, 0, 0); }

        [Fact]
        public void TheWorldMapsStartButtonOpensTheBattleWithItsLevelsWaveDataOnTheHud()
        {
            World.Start();
            Data.ReadWriteData.Instance.ReadSlotData(0);
            // Map 0 gets status 2 before the world map opens. The map chosen below, Map (2), turns
            // out to be map id 1: the HUD shows MISSION 02 and the scene builds Map_1(Clone).
            UserData.Instance.SetMapStatus(0, 2);
            Engine.LoadSceneNow("worldmap");
            const string map = "click UIRoot/ViewMap/Maps/Theme0/Map (2)", popup = "click UIRoot/MapLevel(Clone)/";
            World.Run("wait 1", "click UIRoot/MainMenu(Clone)/Campaign", map, "wait 1", map, "wait 1", popup + "Levels/Hard",
                popup + "Loadout/Towers/Gatling", popup + "Loadout/Weapons/AtomicBomb", "wait 1", popup + "Start", "wait 2");

            string hud = World.Run("show Canvas");
            Assert.Contains("WAVE 0/3", hud);
            Assert.Contains("MISSION 02", hud);
            // The battle starts with 20 of 20 lives and 220 money, and wave 0 lists enemy ids 1,
            // 2, 3 and 0 in that order.
            Assert.Contains("[Text text=20/20]", hud);
            Assert.Contains("[Text text=220]", hud);
            Assert.Contains("sprite=level_hard", hud);
            Assert.Contains("Time  [TextMesh text=---]", World.Run("show GameplayManager/Map_1(Clone)/StartWaveButtons/Button1"));
            Assert.Equal(new[] { 1, 2, 3, 0 }, GameData.Instance.GetListEnemyWithWave(0).Select(e => e.id));
            World.Run(Button(1));
            // Starting gate 1 spawns one enemy with 225 health on Hard; compare 150 for an enemy
            // of id 1 on Normal in the bounty test.
            Assert.Equal(225f, GameData.Instance.listActiveEnemy.Single().HealthController.CurrentHealth);
        }

        [Fact]
        public void OnTheFirstMapTheStartButtonsWaitForTheTowerTutorialButNextWaveDoesNot()
        {
            Battle(0);
            World.Run(Button(0), "wait 1");
            Assert.Equal(0, GameData.Instance.CurrentWave);
            // The UITest NextWave button, shown because Battle switches UiTest on, starts the wave
            // even though the gate button above did not.
            World.Run("click Canvas/UITest/NextWave");
            Assert.Equal(1, GameData.Instance.CurrentWave);
        }

        [Fact]
        public void AMapWithoutAWaveTableLogsItsPath()
        {
            string table = System.IO.Path.Combine(System.AppContext.BaseDirectory, "Resources", "Parameters", "Waves", "map_1.csv");
            // The table is moved aside, and the finally block puts it back even when the assertion
            // fails, so later tests still find it.
            System.IO.File.Move(table, table + ".away");
            try
            {
                // World.Errors returns what is logged as an error while the action runs, and here
                // it must name the missing table's resource path.
                Assert.Contains("Parameters/Waves/map_1.csv", World.Errors(() => Battle(1)));
            }
            finally
            {
                System.IO.File.Move(table + ".away", table);
            }
        }

        [Fact]
        public void ASlowHoldsAnEnemyBackUntilItEnds()
        {
            Battle(1);
            World.Run(Button(0));
            EnemyModel trooper = GameData.Instance.listActiveEnemy.Single();
            // The second slow is weaker but longer. The stronger one still rules at 0.5 s, halving
            // the tween's timeScale. By 2.1 s both durations, 1000 and 2000 ms, are over: speed is
            // back to 1 and the buff is gone.
            trooper.ProcessDamage(BuffConstants.SlowCommon, 0, 0, 50, 1000);
            trooper.ProcessDamage(BuffConstants.SlowCommon, 0, 0, 20, 2000);
            World.Run("wait 0.5");
            Assert.Equal(0.5f, trooper.MovementController.Tween.timeScale, 3);
            World.Run("wait 1.6");
            Assert.Equal(1f, trooper.MovementController.Tween.timeScale, 3);
            Assert.False(trooper.BuffsHolder.ContainsBuffKey(BuffConstants.SlowCommon));
        }

        [Fact]
        public void AWaveSpawnsAtItsGatesWalksAndTheNextIsCalledEarlyForABonus()
        {
            Battle(2);
            float early = 0;
            // This keeps the second argument reported by an early call; after the early call below
            // it is 20.
            CanvasController.Instance.InMapStartWaveButtonsManager.OnEarlyCall += (second, total) => early = total;

            World.Run(Button(0));
            EnemyModel first = GameData.Instance.listActiveEnemy.Single();
            // The first enemy spawns at the left edge, with x between -6.4 and -6.3. After 1.5 s
            // it has walked right past -6, and a second enemy has appeared at y 4.8.
            Assert.InRange(first.transform.position.x, -6.4f, -6.3f);
            World.Run("wait 1.5");
            Assert.Equal(2, GameData.Instance.listActiveEnemy.Count);
            Assert.True(first.transform.position.x > -6f);
            Assert.Equal(4.8f, GameData.Instance.listActiveEnemy[1].transform.position.y, 1);
            World.Run("wait 3");
            Assert.Contains("WAVE 1/3", World.Run("show Canvas/Wave"));
            string buttons = World.Run("show GameplayManager/Map_2(Clone)/StartWaveButtons");
            Assert.Contains("[TextMesh text=19]", buttons);
            Assert.Contains("sprite=level_normal", buttons);

            World.Run("wait 4", Button(1));
            // The early call adds Config.EarlyCallMoney times 15 to the 240 held at that point.
            // The money counter pulses, with its scale above 1.
            Assert.Equal(240 + Config.Instance.EarlyCallMoney * 15, GameData.Instance.Money);
            Assert.True(GameObject.Find("Canvas/Money").transform.localScale.x > 1f);
            Assert.Equal(20f, early);
            Assert.Equal(2, GameData.Instance.CurrentWave);
            // A gate's button is hidden once its wave has been called, and six seconds later the
            // buttons show the next wave's air sprite.
            Assert.Contains("no active object", World.Run("show GameplayManager/Map_2(Clone)/StartWaveButtons/Button0"));
            Assert.Contains("sprite=level_air", World.Run("wait 6", "show GameplayManager/Map_2(Clone)/StartWaveButtons"));

            // Two waves running 0.15 s apart show their buttons 0.15 s apart: two early calls, two pulses of the money at once.
            Battle(20, BattleLevel.Normal, false);
            // Map 20 is loaded in the same world, and NextWave is clicked twice 0.15 s apart.
            // After 2.9 s, gate 0's button is clicked twice 0.15 s apart, each click hitting the
            // button of one of the two waves.
            World.Run("click Canvas/UITest/NextWave", "wait 0.15", "click Canvas/UITest/NextWave", "wait 2.9", Button(0), "wait 0.15", Button(0));
            Assert.Equal(480, GameData.Instance.Money);
            World.Run("wait 1");
            // A second later the counter is back at scale 1, so the two overlapping pulses leave
            // no lasting growth.
            Assert.Equal(1f, GameObject.Find("Canvas/Money").transform.localScale.x);
        }

        [Fact]
        public void AnEnemyAtTheEndTakesALifeABossTwenty()
        {
            Battle(1);
            // An enemy of id 1 is placed 0.3 s from the end of gate 0. A second later it has
            // arrived and cost one life, and it is inactive and off the active list.
            EnemyModel trooper = Put(1, 0, 0.3f);
            World.Run("wait 1");
            Assert.Contains("19/20", World.Run("show Canvas/Health"));
            Assert.Empty(GameData.Instance.listActiveEnemy);
            Assert.False(trooper.gameObject.activeSelf);

            Put(15, 1, 0.3f);
            World.Run("wait 1");
            // Enemy 15 takes 20 lives from the 19 left, giving -1, so the health value is not held
            // at zero.
            Assert.Equal(-1, GameData.Instance.CurrentHealth);
        }

        [Fact]
        public void AnEnemyOutOfHealthDiesForItsBounty()
        {
            World.Start();
            TestPanel("ViewEnemyBlood");
            // The battle starts without World.Start so that the ViewEnemyBlood switch, flipped on
            // the title just before, stays on and damage numbers appear in the BloodMsgs pool.
            Battle(1, start: false);
            List<EnemyModel> died = new List<EnemyModel>();
            EnemyModel.OnEnemyDied += died.Add;
            World.Run(Button(0));
            EnemyModel trooper = GameData.Instance.listActiveEnemy.Single();

            trooper.ProcessDamage("SlowCommon", 100, 100, 0, 0);
            World.Run("wait 0.1");
            // A hit of 100 on 150 health leaves 50, a third, so the health bar's x scale is 0.33.
            Assert.Equal(0.33f, trooper.healthBarStatus.localScale.x, 2);
            Assert.Contains("BloodMsg(Clone)  [TextMesh text=-100]", World.Run("show Pools/BloodMsgs"));
            Kill(trooper);
            // OnEnemyDied is a static event, so the handler is removed again; otherwise it would
            // keep adding to this test's list in later battles.
            EnemyModel.OnEnemyDied -= died.Add;

            Assert.Equal(new[] { trooper }, died);
            // The total of 228 is the starting 220 plus this enemy's bounty of 8.
            Assert.Equal(228, GameData.Instance.Money);
            Assert.Empty(GameData.Instance.listActiveEnemy);
            Assert.False(trooper.gameObject.activeSelf);
            Assert.Contains("[Text text=228]", World.Run("wait 0.1", "show Canvas/Money"));
            // A new enemy of the same id gets the very object that died, back at full health of
            // 150.
            Assert.Same(trooper, Put(1, 0, 5f));
            Assert.Equal(150f, trooper.HealthController.CurrentHealth);
        }

        [Fact]
        public void ClearingTheLastWaveWinsSavesTheStarsOpensTheNextMapAndBanksTheDiamonds()
        {
            Battle(1);
            Assert.Equal(MapStatus.Lock, UserData.Instance.GetMapStatus(2));
            int diamonds = Config.Instance.NumberDiamond, games = Config.Instance.GamesCount;
            World.Run("click Canvas/UITest/NextWave", "click Canvas/UITest/NextWave", "click Canvas/UITest/NextWave", "wait 7");
            // After all three waves have run for 7 s, one more enemy reaches the end and costs a
            // life. Then 3 diamonds are set as collected and every enemy left is killed, which
            // wins the battle.
            Put(1, 0, 0.3f);
            World.Run("wait 1");
            GameData.Instance.ColectedDiamonds = 3;
            foreach (EnemyModel enemy in GameData.Instance.listActiveEnemy.ToArray()) Kill(enemy);

            World.Run("wait 1");
            Assert.True(GameData.Instance.IsGameOver);
            Assert.Equal(games + 1, Config.Instance.GamesCount);
            World.Run("wait 8");
            // On Normal with 19 of 20 lives left, the win is stored as two stars. Map 2 changes
            // from locked to zero stars and is highlighted, and the 3 diamonds are added to
            // Config.NumberDiamond.
            Assert.Equal(MapStatus.TwoStar, UserData.Instance.GetMapStatus(1));
            Assert.Equal(MapStatus.ZeroStar, UserData.Instance.GetMapStatus(2));
            Assert.True(UserData.Instance.IsHighLightNextLevel);
            Assert.Equal(diamonds + 3, Config.Instance.NumberDiamond);
            string popup = World.Run("show Canvas/Popups");
            Assert.Contains("sprite=banner_victory", popup);
            Assert.Contains("You have earned 3", popup);

            World.Run("click Canvas/Popups/EndGamePopup(Clone)/Continue", "wait 2");
            Assert.Equal("worldmap", World.Run("scene").Trim());
        }

        [Fact]
        public void LeavingAWonBattleWhileItsStarsDropLogsNoErrorAndTheTitleWorks()
        {
            Battle(1);
            string errors = World.Errors(() =>
            {
                World.Run("click Canvas/UITest/NextWave", "click Canvas/UITest/NextWave", "click Canvas/UITest/NextWave", "wait 8");
                foreach (EnemyModel enemy in GameData.Instance.listActiveEnemy.ToArray()) Kill(enemy);
                // Home is clicked 5.5 s after the kills, while the victory popup's stars are still
                // dropping. The title's Start must then still reach the main menu, with no error
                // logged along the way.
                World.Run("wait 5.5", "click Canvas/Popups/EndGamePopup(Clone)/Home", "wait 5", "click Canvas/StartScreen/Start", "wait 2");
            });

            Assert.Empty(errors);
            Assert.Contains("Campaign", World.Run("show UIRoot/MainMenu(Clone)"));
        }

        [Fact]
        public void AWinsStarsFollowTheLivesLeftOnTheBattlesLevel()
        {
            Battle(1, BattleLevel.Nightmare);
            World.Run("click Canvas/UITest/NextWave", "click Canvas/UITest/NextWave", "click Canvas/UITest/NextWave");
            // For ten seconds every enemy is killed once a second, so none of the three waves
            // reaches the end.
            for (int second = 0; second < 10; second++)
            {
                foreach (EnemyModel enemy in GameData.Instance.listActiveEnemy.ToArray()) Kill(enemy);
                World.Run("wait 1");
            }
            // Five enemies then reach the end, leaving 15 of 20 lives.
            for (int i = 0; i < 5; i++) Put(1, 0, 0.3f);
            World.Run("wait 9");

            const string popup = "Canvas/Popups/EndGamePopup(Clone)/";
            Assert.Contains("[Text text=15/20]", World.Run("show Canvas/Health"));
            // Four stars have landed at z 0 and the fifth stays at z -10, so 15 lives on Nightmare
            // earn four stars. The world map then shows Star4 on this map's box and no Star5.
            Assert.Equal(new[] { 0f, 0f, 0f, 0f, -10f }, Enumerable.Range(0, 5).Select(i => GameObject.Find(popup + "Star" + i).transform.localPosition.z));
            World.Run("click " + popup + "Continue", "wait 2");
            string map = World.Run("show UIRoot/ViewMap/Maps/Theme0/Map (2)/Box");
            Assert.Contains("Star4", map);
            Assert.DoesNotContain("Star5", map);
        }

        [Theory]
        [InlineData("Skip")]
        [InlineData("Watch")]
        [InlineData(null)]
        public void AtNoLivesTheReviveCountdownOffersAVideoElseTheDefeatPopupOpens(string button)
        {
            Battle(0, BattleLevel.Hard);
            // On Hard map 0, enemy 15 reaching the end takes all 20 lives.
            Put(15, 0, 0.3f);
            World.Run("wait 1");
            // With no lives left the game pauses, the battle HUD is hidden and a video offer
            // counts down from 4.
            Assert.Contains("Countdown  [Text text=4]", World.Run("show PopupCanvas"));
            Assert.True(GameData.Instance.IsPause);
            Assert.Contains("no active object", World.Run("show Canvas"));

            // A null button lets the countdown run out, while Skip and Watch answer it; then 7 s
            // pass.
            World.Run(button == null ? "wait 6" : "click PopupCanvas/VideoPopups/EndGameVideoPopup(Clone)/" + button, "wait 7");
            Assert.DoesNotContain("EndGameVideoPopup", World.Run("show PopupCanvas"));
            if (button == "Watch")
            {
                // Watching revives the battle with 10 lives at normal time scale, and a second
                // enemy 15 then takes those 10 and ends the game.
                Assert.Equal(10, GameData.Instance.CurrentHealth);
                Assert.False(GameData.Instance.IsGameOver);
                Assert.Equal(1f, Time.timeScale);
                Put(15, 0, 0.3f);
                World.Run("wait 1");
                Assert.True(GameData.Instance.IsGameOver);
                return;
            }
            Assert.Contains("sprite=banner_defeat", World.Run("show Canvas/Popups"));
            // On defeat, health stays at 0, nothing is highlighted and map 1 stays locked.
            Assert.Equal(0, GameData.Instance.CurrentHealth);
            Assert.False(UserData.Instance.IsHighLightNextLevel);
            Assert.Equal(MapStatus.Lock, UserData.Instance.GetMapStatus(1));
            if (button == null)
            {
                World.Run("click Canvas/Popups/EndGamePopup(Clone)/Home", "wait 2");
                Assert.Equal("mainmenu", World.Run("scene").Trim());
                return;
            }
            // Restart starts the same battle again, unpaused and with 20 of 20 lives.
            World.Run("click Canvas/Popups/EndGamePopup(Clone)/Restart", "wait 1");
            Assert.False(GameData.Instance.IsGameOver);
            Assert.Contains("[Text text=20/20]", World.Run("show Canvas/Health"));
        }

        [Fact]
        public void PauseSpeedAndTheSettingsPopup()
        {
            Battle(1);
            World.Run("click Canvas/Pause");
            Assert.True(GameData.Instance.IsPause);
            // Pause sets the time scale to 0.001, not 0.
            Assert.Equal(0.001f, Time.timeScale);
            Assert.Contains("ResumeIcon", World.Run("show Canvas/Pause"));
            World.Run("click Canvas/Pause", "click Canvas/Speed");
            // After resuming, Speed gives a time scale of 1.5 under the label X2, and the UITest
            // X8 button gives 3.5.
            Assert.Equal(1.5f, Time.timeScale);
            Assert.Contains("text=X2", World.Run("show Canvas/Speed"));
            World.Run("click Canvas/UITest/X8");
            Assert.Equal(3.5f, Time.timeScale);

            World.Run("click Canvas/Setting", "wait 1");
            Assert.True(GameData.Instance.IsPause);
            World.Run("click Canvas/Popups/SettingPopup(Clone)/Group/Normal/Music");
            // Opening the settings pauses the game. Music and Vibration flip their Config values,
            // and Sound stays ON.
            Assert.False(Config.Instance.Music);
            Assert.Contains("Status  [Text text=OFF]", World.Run("show Canvas/Popups/SettingPopup(Clone)/Group/Normal/Music"));
            World.Run("click Canvas/Popups/SettingPopup(Clone)/Group/Normal/Vibration");
            Assert.Contains("[Text text=ON]", World.Run("show Canvas/Popups/SettingPopup(Clone)/Group/Normal/Sound"));
            // Clicking the Wave label outside the popup closes it within 1.5 s and unpauses the
            // game.
            World.Run("click Canvas/Wave", "wait 1.5");
            Assert.Contains("Popups\n", World.Run("show Canvas/Popups").Replace("\r", ""));
            Assert.False(GameData.Instance.IsPause);
            Assert.False(Config.Instance.Vibration);

            // Escape opens the settings popup and a second Escape closes it.
            World.Run("key Escape", "wait 1");
            Assert.True(CanvasController.Instance.settingPopupController.isOpen);
            World.Run("key Escape", "wait 1.5");
            Assert.False(CanvasController.Instance.settingPopupController.gameObject.activeSelf);
        }

        [Fact]
        public void RestartAndQuitAskFirst()
        {
            Battle(1);
            const string popup = "Canvas/Popups/SettingPopup(Clone)/Group/";
            // The gate started 2 s earlier has two enemies out by the time Restart is asked for.
            World.Run(Button(0), "wait 2", "click Canvas/UITest/GetMoreMoney", "click Canvas/Setting", "wait 1", "click " + popup + "Normal/Restart");
            Assert.Contains("Do you want to RESTART mission?", World.Run("show " + popup + "Confirm"));
            World.Run("click " + popup + "Confirm/No");
            Assert.Contains("no active object", World.Run("show " + popup + "Confirm"));
            // Answering No hides the question and leaves the battle as it was.
            Assert.Equal(2, GameData.Instance.listActiveEnemy.Count);

            World.Run("click " + popup + "Normal/Restart", "click " + popup + "Confirm/Yes", "wait 1");
            // Yes restarts the battle: no enemies remain, not even as children of SpawnEnemy,
            // money is back to 220, the wave to 0/3, and the game is unpaused. Five seconds later
            // there are still none, so nothing from the old wave keeps spawning.
            Assert.Empty(GameData.Instance.listActiveEnemy);
            Assert.Empty(GameObject.Find("SpawnEnemy").GetComponentsInChildren<EnemyModel>());
            Assert.Equal(220, GameData.Instance.Money);
            Assert.Contains("WAVE 0/3", World.Run("show Canvas/Wave"));
            Assert.False(GameData.Instance.IsPause);
            World.Run("wait 5");
            Assert.Empty(GameData.Instance.listActiveEnemy);

            World.Run("click Canvas/Setting", "wait 1", "click " + popup + "Normal/Quit");
            Assert.Contains("Do you want to QUIT?", World.Run("show " + popup + "Confirm"));
            World.Run("click " + popup + "Confirm/Yes", "wait 2");
            Assert.Equal("worldmap", World.Run("scene").Trim());
            // Confirming Quit returns to the world map and stores backtowmap as 1 in PlayerPrefs.
            Assert.Equal(1, PlayerPrefs.GetInt("backtowmap"));
        }

        [Fact]
        public void TheHudCountsEnemiesAndTowersAndTheCameraPansShakesAndZoomsWithinTheMap()
        {
            Battle(1);
            World.Run("click Canvas/UITest/GetMoreMoney", Button(0), "wait 2");
            // GetMoreMoney adds 100000 to the starting 220, and the HUD counts two enemies and no
            // towers.
            Assert.Contains("[Text text=100220]", World.Run("show Canvas/Money"));
            Assert.Contains("Enemies\n    Text  [Text text=2]\n  Towers\n    Text  [Text text=0]", World.Run("show Canvas/UITest").Replace("\r", ""));

            Transform camera = Camera.main.transform;
            World.Run("press GameplayManager/Map_1(Clone)/Background", "move 0 1", "move 0 2");
            // Pressing the background and dragging pans the camera, which ends at y -1.26.
            Assert.Equal(-1.26f, camera.position.y, 2);
            Camera view = Camera.main;
            // A pinch of 0.5 zooms in, turning the zoom text negative and keeping the pan.
            Assert.Contains("Text  [Text text=-", World.Run("release", "pinch -1 0 1 0 0.5", "wait 0.1", "show Canvas/UITest/Zoom"));
            Assert.InRange(view.fieldOfView, 30.5f, 38.5f);   // zoomed in from the scene's 39
            Assert.Equal(-1.26f, camera.position.y, 2);
            World.Run("pinch -1 0 1 0 3");
            Assert.Equal(30f, view.fieldOfView);   // no further in than minFov
            // Two pinches of -1.5 zoom back out to the limit, and the camera's z stays at -10.
            World.Run("pinch -1 0 1 0 -1.5", "pinch -1 0 1 0 -1.5");
            Assert.Equal(39f, view.fieldOfView);   // no further out than the map's view
            Assert.Equal(-10f, camera.position.z);

            // Killing enemy 15 placed 20 s from the end shakes the camera. The shake is over
            // within 2.1 s and leaves z at -10.
            Kill(Put(15, 0, 20f));
            Assert.True(CameraController.Instance.isShaking);
            World.Run("wait 2.1");
            Assert.False(CameraController.Instance.isShaking);
            Assert.Equal(-10f, camera.position.z);
        }
    }
}
