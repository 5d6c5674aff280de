// Effects, sounds, map ambience, battle tutorials, in-battle video rewards and developer tools (issue 16's jobs).
using System.Collections.Generic;
using System.Linq;
using Gameplay;
using Middle;
using Parameter;
using Spine.Unity;
using UnityEngine;
using Xunit;
using static Game.Tests.BattleTests;

namespace Game.Tests
{
    /// <summary>
    /// Battle tests for pooled effects, sounds and ambience, the first map's tutorial, in-battle
    /// video rewards and the test panels, driven through World.Run text commands and the Battle,
    /// Put, Kill and Button helpers from BattleTests.
    /// </summary>
    public class EffectsTests
    {
        /// <summary>
        /// Restart is the path prefix of the setting popup's buttons, used by the
        /// restart-and-confirm sequences; TutorialPopup is the first battle's tutorial window.
        /// </summary>
        const string Restart = "Canvas/Popups/SettingPopup(Clone)/Group/", TutorialPopup = "GameplayUIRoot/GameplayTutorial(Clone)";

        [Fact]
        public void AnEnemysDeathLeavesAPooledExplosionAndAFadingSmudgeThatAreReused()
        {
            Battle(1);
            EnemyModel first = Put(1, 0, 10f);
            World.Run("wait 0.1");
            // The position is read just before the kill, because both the explosion and the smudge
            // must appear exactly there.
            Vector3 at = first.CachedPosition;
            Kill(first);
            GameObject explosion = GameObject.Find("EnemyExplosion(Clone)");
            Transform smudge = GameObject.Find("Pooling/Smudge1(Clone) Pool/Smudge1(Clone)").transform;
            Assert.Equal(at, explosion.transform.position);
            Assert.Equal(at, smudge.position);
            // After 2.5 s the explosion is inactive and the smudge has faded to about half alpha,
            // checked to one decimal; after 2.6 s more the smudge is off and parked at (10, 10,
            // 10).
            World.Run("wait 2.5");
            Assert.False(explosion.activeSelf);
            Assert.Equal(0.5f, smudge.GetComponent<Renderer>().material.color.a, 1);
            World.Run("wait 2.6");
            Assert.False(smudge.gameObject.activeSelf);
            Assert.Equal(new Vector3(10, 10, 10), smudge.position);

            // A second death reactivates the same two objects, so exactly one controller of each
            // type exists.
            Kill(Put(1, 0, 5f));
            Assert.True(explosion.activeSelf && smudge.gameObject.activeSelf);
            Assert.Single(Object.FindObjectsOfType<EnemyExplosionController>());
            Assert.Single(Object.FindObjectsOfType<SmudgeEffectController>());
        }

        /// <summary>A tower built where a Destroyer's projectile takes it off the map, and the explosion the projectile
        /// leaves there (the Destroyer is killed once it has fired).</summary>
        static GameObject Blast()
        {
            // The tower at (1.5, 1.5) is the projectile's target, which is why the explosion's x
            // is checked against 1.5; Until waits for the explosion with a limit of 20.
            EnemySkillsTests.Tower(1.5f, 1.5f);
            EnemyModel destroyer = Put(20, 0, 30f);
            EnemySkillsTests.Until(() => Object.FindObjectOfType<BulletExplosionController>() != null, 20);
            Kill(destroyer);
            // FindObjectOfType only returns active objects, so once the first explosion is back in
            // its pool, the second Blast can find only a reactivated instance, and Assert.Same
            // proves it is the pooled one.
            return Object.FindObjectOfType<BulletExplosionController>().gameObject;
        }

        [Fact]
        public void AProjectilesExplosionGoesBackToItsPoolWhenDoneAndIsReused()
        {
            Battle(1);
            GameObject explosion = Blast();
            Assert.Equal(1.5f, explosion.transform.position.x, 1);
            World.Run("wait 2.5");   // the boss's death shakes the camera meanwhile
            Assert.False(explosion.activeSelf);
            Assert.Same(explosion, Blast());
        }

        [Fact]
        public void UiSoundsFollowTheSoundSettingMusicTheMusicSettingAndAmbienceIsMutedWhilePaused()
        {
            Battle(1);
            // The click from Button(0) plays sfx_ui_click while the music plays at volume 1 and
            // the map's ambience sits at 0.6.
            World.Run(Button(0));
            Assert.Contains("sfx_ui_click(Clone)  [AudioSource isPlaying=True", World.Run("show UISoundManager"));
            Assert.Contains("[AudioSource isPlaying=True volume=1]", World.Run("show gameplay_music(Clone)"));
            string ambience = "show GameplayManager/Map_1(Clone)/Ambience";
            Assert.Contains("volume=0.6", World.Run(ambience));

            // Opening the setting popup drops the ambience to 0; turning Sound off leaves the
            // music at 1, and turning Music off drops it to 0.
            World.Run("click Canvas/Setting", "wait 1");
            Assert.Contains("volume=0]", World.Run(ambience));
            World.Run("click Canvas/Popups/SettingPopup(Clone)/Group/Normal/Sound", "wait 1");
            Assert.Contains("volume=1]", World.Run("show gameplay_music(Clone)"));
            World.Run("click Canvas/Popups/SettingPopup(Clone)/Group/Normal/Music", "wait 1");
            Assert.Contains("volume=0]", World.Run("show gameplay_music(Clone)"));
            // With both settings off after resuming, the ambience stays at 0 and the next button
            // click plays no UI sound.
            World.Run("click Canvas/Popups/SettingPopup(Clone)/Group/Normal/Resume", "wait 1.5", Button(1));
            Assert.Contains("volume=0]", World.Run(ambience));
            Assert.DoesNotContain("isPlaying=True", World.Run("show UISoundManager"));
        }

        [Fact]
        public void OnTheFirstMapTheHintsLeadFromBuildingToUpgradingToStartingTheWave()
        {
            Battle(0);
            // The tutorial popup opens after its 1.2 s delay and must be closed before the map's
            // hints take input.
            World.Run("wait 1.2", "click " + TutorialPopup + "/Close");
            const string hints = "TutorialCanvas/TutorialUpgradeTower", start = "GameplayManager/Map_0(Clone)/StartWaveButtons/StartWaveTutorial";
            Assert.Contains("Tap a build spot", World.Run("show TutorialCanvas/TutorialBuildTower"));
            // Dragging from tower slot 0 down by one unit builds a tower; the build hint then
            // hides and TapOnTower sits on the new tower's position.
            World.Run("press Canvas/TowerBar/Slot0", "move 0 -1", "wait 0.1", "release", "wait 1.5");
            Assert.Contains("no active object", World.Run("show TutorialCanvas/TutorialBuildTower"));
            TowerModel tower = GameData.Instance.ListActiveTower.Single();
            Assert.Equal((Vector3)tower.CachedPosition, GameObject.Find(hints + "/TapOnTower").transform.position);
            Assert.False(CanvasController.Instance.groupChooseController.isIn);
            // Button(0) starts a wave in the other tests, but here the wave stays at 0 because the
            // hints have not reached the start step.
            World.Run(Button(0), "wait 1");
            Assert.Equal(0, GameData.Instance.CurrentWave);

            // GetMoreMoney from the test panel pays for the upgrade; tapping the hint and then the
            // tower shows TapOnUpgrade while the start hint stays hidden.
            World.Run("click Canvas/UITest/GetMoreMoney", "click " + hints + "/TapOnTower", "click " + tower.name, "wait 0.1");
            Assert.Contains("TapOnUpgrade  [Text text=Tap the upgrade button]", World.Run("show " + hints));
            Assert.Contains("no active object", World.Run("show " + start));
            // Two upgrade clicks end the upgrade step: every Tap hint goes, the choose group
            // slides in and the start hint shows its Message, with the full text after 6 s more.
            World.Run("click Canvas/UpgradeTowerPopup/Panel/Upgrade", "click Canvas/UpgradeTowerPopup/Panel/Upgrade", "wait 1.6");
            Assert.DoesNotContain("Tap", World.Run("show " + hints));
            Assert.True(CanvasController.Instance.groupChooseController.isIn);
            Assert.Contains("Message\n", World.Run("show " + start).Replace("\r", ""));
            Assert.Contains("[Text text=Tap this button   to start the wave.]", World.Run("wait 6", "show " + start));

            // A second tower built at a different spot, then Button(0), starts wave 1, and both
            // the start hint and TapOnTower are gone.
            World.Run("press Canvas/TowerBar/Slot0", "move 1.5 -1", "wait 0.1", "release", "wait 1.5", Button(0), "wait 1");
            Assert.Equal(1, GameData.Instance.CurrentWave);
            Assert.Contains("no active object", World.Run("show " + start));
            Assert.Contains("no active object", World.Run("show " + hints + "/TapOnTower"));
        }

        [Fact]
        public void TheFirstBattlesTutorialPopupOpensAfterItsDelayPausesUntilClosedAndNotAfterARestart()
        {
            Battle(0);
            // The popup is absent at first, opens at 1.2 s and pauses the game; 3 s later it is
            // still paused, with timeScale near 0.
            Assert.Contains("no active object", World.Run("show " + TutorialPopup));
            World.Run("wait 1.2");
            Assert.Contains("Close", World.Run("show " + TutorialPopup));
            Assert.True(GameData.Instance.IsPause);
            World.Run("wait 3");
            Assert.True(GameData.Instance.IsPause && Time.timeScale < 0.01f);
            // Closing the popup unpauses at timeScale 1 and removes GameplayUIRoot.
            World.Run("click " + TutorialPopup + "/Close");
            Assert.False(GameData.Instance.IsPause);
            Assert.Equal(1f, Time.timeScale);
            Assert.Contains("no active object", World.Run("show GameplayUIRoot"));

            // After restarting from the setting popup the tutorial does not return, and neither
            // Hard on map 0 nor Normal on map 1 shows it.
            World.Run("click Canvas/Setting", "wait 1", "click " + Restart + "Normal/Restart", "click " + Restart + "Confirm/Yes", "wait 5");
            Assert.Contains("no active object", World.Run("show GameplayUIRoot"));
            Assert.False(GameData.Instance.IsPause);
            foreach (int map in new[] { 0, 1 })
            {
                Battle(map, map == 0 ? BattleLevel.Hard : BattleLevel.Normal, false);
                World.Run("wait 3");
                Assert.Contains("no active object", World.Run("show GameplayUIRoot"));
                Assert.False(GameData.Instance.IsPause);
            }
        }

        [Theory]
        [InlineData(0, BattleLevel.Hard, false)]
        [InlineData(1, BattleLevel.Normal, false)]
        [InlineData(0, BattleLevel.Normal, true)]
        public void TheHintsSkipOtherMapsLevelsAndAPassedFirstMap(int map, BattleLevel level, bool passed)
        {
            // In each case, whether Hard on map 0, Normal on map 1, or Normal on map 0 once it
            // holds a star, no build or upgrade hint shows and Button(0) starts wave 1 at once.
            World.Start();
            if (passed)
            {
                Data.ReadWriteData.Instance.ReadSlotData(0);
                UserData.Instance.SetMapStatus(0, MapStatus.OneStar);
            }
            Battle(map, level, false);
            // Of these cases, only the passed map 0 on Normal still opens the tutorial popup, so
            // it is closed first to let the drag through.
            if (map == 0 && level == BattleLevel.Normal) World.Run("wait 1.2", "click " + TutorialPopup + "/Close");
            Assert.Contains("no active object", World.Run("show TutorialCanvas/TutorialBuildTower"));
            World.Run("press Canvas/TowerBar/Slot0", "move 0 -1", "wait 0.1", "release", "wait 1.5");
            Assert.Contains("no active object", World.Run("show TutorialCanvas/TutorialUpgradeTower/TapOnTower"));
            World.Run(Button(0));
            Assert.Equal(1, GameData.Instance.CurrentWave);
        }

        [Fact]
        public void InBattleVideosGiveMoneyAndALifeOnceEachThenTheButtonHides()
        {
            Battle(1);
            const string popup = "PopupCanvas/VideoPopups/GameplayVideoPopup(Clone)/";
            // The video popup pauses the game; the Money reward brings the money to 420, unpauses
            // the game and leaves the video button available.
            World.Run("click Canvas/VideoButton", "wait 0.5");
            Assert.True(GameData.Instance.IsPause);
            World.Run("click " + popup + "Money", "wait 0.5");
            Assert.Equal(420, GameData.Instance.Money);
            Assert.False(GameData.Instance.IsPause);
            Assert.Contains("[Button", World.Run("show Canvas/VideoButton"));

            World.Run("click Canvas/VideoButton", "wait 0.5");
            // The Money option is gone after its use; Life sets health to 25, hides the button and
            // sets playedGameplayVideo_ForLife.
            Assert.Contains("no active object", World.Run("show " + popup + "Money"));
            World.Run("click " + popup + "Life", "wait 0.5");
            Assert.Equal(25, GameData.Instance.CurrentHealth);
            Assert.Contains("no active object", World.Run("show Canvas/VideoButton"));
            Assert.True(UserData.Instance.playedGameplayVideo_ForLife);

            // Restarting the battle shows the video button again.
            World.Run("click Canvas/Setting", "wait 1", "click " + Restart + "Normal/Restart", "click " + Restart + "Confirm/Yes", "wait 1");
            Assert.Contains("[Button", World.Run("show Canvas/VideoButton"));
        }

        [Fact]
        public void TheSwitchersPickAnObjectAndTurnItOffAndOnAndTheEndGameButtonWins()
        {
            Battle(3);
            const string panel = "Canvas/UITest/Switchers/";
            // Pick lists objects and State toggles the one picked; the first pick is the mission
            // text, so two State clicks hide Canvas/Mission and then show it again.
            Assert.Contains("Label  [Text text=Mission text]", World.Run("show " + panel + "Pick"));
            World.Run("click " + panel + "State");
            Assert.Contains("no active object", World.Run("show Canvas/Mission"));
            World.Run("click " + panel + "State");
            Assert.Contains("MISSION", World.Run("show Canvas/Mission"));

            const string trees = "show GameplayManager/Map_3(Clone)/Trees";
            // After Refresh, pick 2 is ObjectSwitcherAllEnemiesAnimation, and toggling it removes
            // the trees' SkeletonAnimation entries from the show output while the mission text
            // stays; a second click brings Tree0's back.
            World.Run("click " + panel + "Refresh", "set " + panel + "Pick 2");
            Assert.Contains("Label  [Text text=ObjectSwitcherAllEnemiesAnimation]", World.Run("show " + panel + "Pick"));
            World.Run("click " + panel + "State");
            Assert.DoesNotContain("SkeletonAnimation", World.Run(trees));
            Assert.Contains("MISSION", World.Run("show Canvas/Mission"));
            World.Run("click " + panel + "State");
            Assert.Contains("Tree0  [SkeletonAnimation", World.Run(trees));
            // Pick 1 toggles the main camera's PinchZoom off.
            World.Run("set " + panel + "Pick 1", "click " + panel + "State");
            Assert.False(Camera.main.GetComponent<PinchZoom>().enabled);

            // The Endgame button wins the battle, and the victory banner is shown after 6 s.
            World.Run("click Canvas/UITest/Endgame", "wait 6");
            Assert.Contains("sprite=banner_victory", World.Run("show Canvas/Popups"));
        }

        [Fact]
        public void RainComesAndGoesTreesAnimateInBurstsAndShadowsFollowTheEnemy()
        {
            Battle(3);
            Transform map = GameObject.Find("GameplayManager/Map_3(Clone)").transform;
            GameObject rain = map.Find("Rain/RainDrops").gameObject, spit = map.Find("Rain/Spit").gameObject;
            SkeletonAnimation tree = map.Find("Trees/Tree2").GetComponent<SkeletonAnimation>();
            // Rain and spit start inactive, and Tree2 starts with no animation.
            Assert.False(rain.activeSelf || spit.activeSelf);
            Assert.Null(tree.AnimationName);
            bool looped = false, settled = false;
            // The loop polls every 0.5 s, for 20 s at most: looped records that the tree played
            // "animation" on a loop, and settled records that the loop then stopped.
            for (int i = 0; i < 40 && !settled; i++)
            {
                World.Run("wait 0.5");
                looped |= tree.AnimationName == "animation" && tree.state.GetCurrent(0).Loop;
                settled = looped && !tree.state.GetCurrent(0).Loop;
            }
            Assert.True(settled);
            Assert.Contains("Tree0  [SkeletonAnimation AnimationName=animation]", World.Run("show " + "GameplayManager/Map_3(Clone)/Trees"));
            int started = 0;
            // Polling once per second, the rain must start between 29 and 200 s, and then end
            // after 59 to 220 s, with the spit active from its start.
            while (!rain.activeSelf && started < 200) { World.Run("wait 1"); started++; }
            Assert.InRange(started, 29, 160);
            Assert.True(spit.activeSelf);
            int lasted = 0;
            while (rain.activeSelf && lasted < 300) { World.Run("wait 1"); lasted++; }
            Assert.InRange(lasted, 59, 220);

            EnemyModel enemy = Put(1, 0, 10f);
            World.Run("wait 1");
            Transform shadow = GameObject.Find("Shadow").transform;
            // The shadow's x matches the enemy's to two decimals on two checks a second apart, and
            // the shadow turns off when the enemy dies.
            Assert.Equal(enemy.CachedPosition.x, shadow.position.x, 2);
            World.Run("wait 1");
            Assert.Equal(enemy.CachedPosition.x, shadow.position.x, 2);
            Kill(enemy);
            Assert.False(shadow.gameObject.activeSelf);
        }
    }
}
