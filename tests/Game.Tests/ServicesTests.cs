// Application services (issue 5): daily quests, quest progress, claims, achievements, daily bonus, free gems, restore, analytics and sounds.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using GALDETRO.Core;
using GALDETRO.Core.Architecture;
using GALDETRO.Core.Gameplay;
using GALDETRO.Core.PlatformSpecific;
using GALDETRO.Core.PlayerData;
using Middle;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Exercises the application services reached through ApplicationEntry's Service: the three-day
    /// daily quest cycle, quest progress sent by criterion, daily quest and achievement claims, the
    /// daily bonus streak, free gems from the video, restore, analytics output, button sounds and
    /// the battle entry events. A new day is simulated by PassDays, which moves the saved dates of
    /// both daily progress records and the date the DateChangeDetector last saw back by the given
    /// number of days; after a short wait the services then act as on a new day. OpenMissions
    /// reloads the world map and opens the missions panel, and Shown returns "show" dumps with
    /// carriage returns removed, so the multi-line expected strings with "\n" match. Restarts check
    /// what was persisted.
    /// </summary>
    public class ServicesTests
    {
        static ApplicationServices Service { get { return MonoBehaviourSingleton<ApplicationEntry>.Instance.Service; } }

        static string Shown(string path) { return World.Run("show " + path).Replace("\r", ""); }

        /// <summary>As if the given days passed: the saved dates of the daily progress and the date the detector saw move back.</summary>
        static void PassDays(int days)
        {
            // The date fields are private, so they are written through reflection; one day is
            // TimeSpan.TicksPerDay, 864,000,000,000 ticks, so PassDays(2) subtracts twice that
            // from each record.
            FieldInfo ticks = typeof(DailyProgressData).GetField("lastDateTicks", BindingFlags.Instance | BindingFlags.NonPublic);
            IPlayerDataManager player = PlayerDataManager.Instance;
            foreach (DailyProgressData data in new DailyProgressData[] { player.DailyBonusProgress.Data, player.DailyQuestProgress.Data })
                ticks.SetValue(data, data.LastDateTicks - days * TimeSpan.TicksPerDay);
            // Both records are saved after the shift so that a restart reads the moved dates.
            player.DailyBonusProgress.SaveData();
            player.DailyQuestProgress.SaveData();
            FieldInfo seen = typeof(DateChangeDetector).GetField("lastDate", BindingFlags.Instance | BindingFlags.NonPublic);
            // The detector's date is a DateTime value: it is read, moved back and written back as
            // a whole.
            seen.SetValue(Service.DateChangeDetector, ((DateTime)seen.GetValue(Service.DateChangeDetector)).AddDays(-days));
        }

        const string Missions = "UIRoot/Missions(Clone)/Missions/";

        /// <summary>Goes to the world map (again, as after a battle) and opens its missions panel, which fills itself.</summary>
        static void OpenMissions()
        {
            // The scene is loaded again as after a battle; the short waits let the panel open and
            // fill itself.
            UnityEngine.SceneManagement.SceneManager.LoadScene("worldmap");
            World.Run("wait 0.1", "click UIRoot/Missions", "wait 0.1");
        }

        [Fact]
        public void TodaysQuestsAreShownAndANewDayRefreshesThem()
        {
            World.Start();
            // Day 0 of the cycle offers Hunter and Builder.
            Assert.Equal(new[] { "Hunter", "Builder" }, Service.DailyQuest.CurrentQuests.Select(q => q.QuestName));
            OpenMissions();
            Assert.Contains("Name  [UILabel text=Hunter]", Shown(Missions + "Daily"));
            // Hunter gets 4 kills before the day changes; day 0 comes back later with no progress.
            Service.QuestUpdater.UpdateCriterionValue(QuestCriterion.KillEnemy_EnemyId, 2, 4);
            int changed = 0;
            // The handler is added after the first load, so only the day change is counted, and
            // exactly once.
            Service.DailyQuest.QuestsChanged += () => changed++;

            PassDays(1);
            World.Run("wait 0.1");

            Assert.Equal(1, changed);
            Assert.Equal(new[] { "Victor", "Gunner" }, Service.DailyQuest.CurrentQuests.Select(q => q.QuestName));
            Assert.Contains("Name  [UILabel text=Victor]", Shown(Missions + "Daily"));
            Assert.Equal(1, PlayerDataManager.Instance.DailyQuestProgress.Data.LastDayNumber);

            // Two more days wrap the three-day cycle to day 0, whose quests start again from nothing.
            PassDays(2);
            World.Run("wait 0.1");
            Assert.Equal(0, Service.DailyQuest.CurrentQuests[0].CriterionValue);
            Assert.Equal("Hunter", Service.DailyQuest.CurrentQuests[0].QuestName);
        }

        [Fact]
        public void ProgressGoesToMatchingQuestsCompletesThemAndSurvivesARestart()
        {
            World.Start();
            World.Run("wait 0.1");
            IQuestUpdater updater = Service.QuestUpdater;
            IQuest hunter = Service.DailyQuest.CurrentQuests[0];
            IQuest completed = null;
            updater.QuestCompleted += q => completed = q;

            // Kills with enemy id 3 go to Hunter and the build goes to Builder; the exclusive call
            // with id 3 and false adds nothing to Hunter, which stays at 10.
            updater.UpdateCriterionValue(QuestCriterion.KillEnemy_EnemyId, 3, 10);
            updater.UpdateCriterionValue(QuestCriterion.Build_TowerId, 3, 1);
            updater.UpdateCriterionValueExclusive(QuestCriterion.KillEnemy_EnemyId, 3, 100, false);
            Assert.Equal(10, hunter.CriterionValue);
            // With id -1 the exclusive call counts: 10 + 15 = 25, still short of the goal.
            updater.UpdateCriterionValueExclusive(QuestCriterion.KillEnemy_EnemyId, -1, 15, false);
            Assert.Equal(25, hunter.CriterionValue);
            Assert.Null(completed);

            // Five more kills reach 30, complete Hunter and raise QuestCompleted with the same
            // quest object; five more leave it at 30.
            updater.UpdateCriterionValue(QuestCriterion.KillEnemy_EnemyId, 7, 5);
            Assert.Same(hunter, completed);
            Assert.True(hunter.Completed);
            updater.UpdateCriterionValue(QuestCriterion.KillEnemy_EnemyId, 7, 5);
            Assert.Equal(30, hunter.CriterionValue);
            // The first achievement counted 10 + 15 + 5 + 5 = 35: neither the exclusive 100 nor
            // the build, but the kills after Hunter was done.
            Assert.Equal(35, AchievementsDefinition.Instance.GetQuest(0, 0).CriterionValue);

            // After quit and restart Hunter's 30, Builder's 1 and the achievement's 35 are read
            // back.
            World.Run("quit");
            World.Restart();
            Assert.Equal(30, Service.DailyQuest.CurrentQuests[0].CriterionValue);
            Assert.Equal(1, Service.DailyQuest.CurrentQuests[1].CriterionValue);
            Assert.Equal(35, AchievementsDefinition.Instance.GetQuest(0, 0).CriterionValue);
        }

        [Fact]
        public void ACompletedDailyQuestIsClaimedOnce()
        {
            World.Start();
            World.Run("wait 0.1");
            Config.Instance.NumberDiamond = 0;
            // Builder gets all 10 of its 10 towers, so it can be claimed while Hunter shows 0 of
            // 30.
            Service.QuestUpdater.UpdateCriterionValue(QuestCriterion.Build_TowerId, 0, 10);
            OpenMissions();

            string list = Shown(Missions + "Daily/List");
            Assert.Contains("Quest\n    Name  [UILabel text=Hunter]\n    Description  [UILabel text=Kill [#00ffffff]0/30[-] enemies]\n    Reward  [UILabel text=x5]\n    NotCompleted", list);
            Assert.Contains("Builder]\n    Description  [UILabel text=Build [#00ffffff]10/10[-] towers]\n    Reward  [UILabel text=x5]\n    Claim", list);
            Assert.Contains("badge_unclaimed", Shown(Missions + "Badge"));

            // The first cloned row is Builder's; its claim adds its 5 gems, hides the button and
            // the badge, and counts 1 of 2 completed.
            World.Run("click " + Missions + "Daily/List/Quest(Clone)/Claim");
            Assert.Equal(5, Config.Instance.NumberDiamond);
            Assert.Contains("Claimed  [UILabel text=CLAIMED]", Shown(Missions + "Daily/List/Quest(Clone)"));
            Assert.Contains("no active object", Shown(Missions + "Daily/List/Quest(Clone)/Claim"));
            Assert.Contains("no active object", Shown(Missions + "Badge"));
            Assert.Contains("COMPLETED 1/2", Shown(Missions + "Daily/Completed"));
            World.Restart();
            // The claimed flag of Builder, the second quest, survives a restart.
            Assert.True(Service.DailyQuest.CurrentQuests[1].RewardedFlag);
        }

        [Fact]
        public void AchievementsAreTrackedAndClaimedLevelByLevel()
        {
            World.Start();
            World.Run("wait 0.1");
            Config.Instance.NumberDiamond = 0;
            Service.QuestUpdater.UpdateCriterionValue(QuestCriterion.Build_TowerId, 1, 60);
            Service.QuestUpdater.UpdateCriterionValue(QuestCriterion.KillEnemy_EnemyId, 1, 100);
            Service.QuestUpdater.UpdateCriterionValue(QuestCriterion.GetStars, -1, 10);
            AchievementsDefinition achievements = AchievementsDefinition.Instance;
            Assert.Equal(60, achievements.GetQuest(1, 1).CriterionValue);   // every level of "Architect" counts at once
            Assert.Equal(0, achievements.GetQuest(0, 1).CriterionValue);    // only the current level of the others
            OpenMissions();
            Assert.Contains("badge_unclaimed", Shown(Missions + "Badge"));

            // Claiming the first achievement pays 10 and moves its level from 0 to 1, so its row
            // now shows the next tier's name.
            World.Run("click " + Missions + "Achievements/List/Quest/Claim");
            Assert.Equal(10, Config.Instance.NumberDiamond);
            Assert.Equal(new[] { 1, 0, 0 }, PlayerDataManager.Instance.AchievementProgress.Data.AchievementsLevels);
            Assert.Contains("Exterminator II", Shown(Missions + "Achievements/List/Quest/Name"));
            // The new level counts from 0, so 7 kills give 7.
            Service.QuestUpdater.UpdateCriterionValue(QuestCriterion.KillEnemy_EnemyId, 1, 7);
            Assert.Equal(7, achievements.GetQuest(0, 1).CriterionValue);

            // Architect's claim adds another 10, making 20, and the levels become 1, 1, 0, read
            // back after a restart.
            World.Run("click " + Missions + "Achievements/List/Quest(Clone)/Claim");
            Assert.Equal(20, Config.Instance.NumberDiamond);
            Assert.Contains("Architect II", Shown(Missions + "Achievements/List/Quest(Clone)/Name"));
            Assert.Contains("COMPLETED 2/6", Shown(Missions + "Achievements/Completed"));
            Assert.Contains("badge_unclaimed", Shown(Missions + "Badge"));    // "Star collector I" is still unclaimed

            World.Restart();
            Assert.Equal(new[] { 1, 1, 0 }, PlayerDataManager.Instance.AchievementProgress.Data.AchievementsLevels);
            OpenMissions();
            Assert.Contains("Exterminator II", Shown(Missions + "Achievements/List/Quest/Name"));
        }

        [Fact]
        public void TheDailyBonusIsClaimedOnceADayAndItsStreakGoesOn()
        {
            World.Start();
            Config.Instance.NumberDiamond = 0;
            // Today's card is marked, and Get It adds 10 gems and hides the button while the card
            // shows a tick.
            Assert.Contains("card_today", Shown("DailyBonus/Panel/View/Cards/Day/Border"));
            World.Run("click DailyBonus/Panel/GetIt");
            Assert.Equal(10, Config.Instance.NumberDiamond);
            Assert.Contains("no active object", Shown("DailyBonus/Panel/GetIt"));
            Assert.Contains("tick", Shown("DailyBonus/Panel/View/Cards/Day/Claimed"));

            World.Restart();
            // After a restart on the same day the panel is not shown.
            Assert.Contains("no active object", Shown("DailyBonus/Panel"));

            // One day later, with the double flag saved, the second card shows x30 and the Double
            // button stays hidden; claiming adds 30 for 40 in all.
            PassDays(1);
            PlayerDataManager.Instance.DailyBonusProgress.Data.ShouldDoubleValue = true;
            PlayerDataManager.Instance.DailyBonusProgress.SaveData();
            World.Restart();
            string cards = Shown("DailyBonus/Panel/View/Cards");
            Assert.Contains("DAY 2]\n    Value  [UISprite spriteName=gems_day2]\n    Amount  [UILabel text=x30]", cards);
            Assert.Contains("no active object", Shown("DailyBonus/Panel/Double"));
            World.Run("click DailyBonus/Panel/GetIt");
            Assert.Equal(40, Config.Instance.NumberDiamond);

            // A missed day starts the streak again; a day not claimed does not move it on.
            PassDays(2);
            // After two missed days the streak day is back to 0, and one more day with nothing
            // claimed leaves it at 0.
            World.Restart();
            Assert.Equal(0, PlayerDataManager.Instance.DailyBonusProgress.Data.LastDayNumber);
            PassDays(1);
            World.Restart();
            Assert.Equal(0, PlayerDataManager.Instance.DailyBonusProgress.Data.LastDayNumber);
        }

        [Fact]
        public void FreeGemsComeFromTheVideoAndRestoreSaysNothingWasRestored()
        {
            World.Start();
            Config.Instance.NumberDiamond = 5;
            // From 5 gems, the three clicks end on the free gems button and add the 50 gems that
            // the message names: 5 + 50 = 55.
            World.Run("click DailyBonus/Panel/Double", "click ApplicationEntry/Shop/Tabs/Gem", "click ApplicationEntry/Shop/Pages/Gem/FreeGems");
            Assert.Equal(55, Config.Instance.NumberDiamond);
            Assert.Contains("You have received 50 Gems", Shown("ApplicationEntry/MessagePopup/Message"));
            World.Run("click ApplicationEntry/MessagePopup/Ok");
            Assert.Contains("no active object", Shown("ApplicationEntry/MessagePopup"));

            // The video offer is switched off on the platform's ad service; the finally block
            // switches it back so later tests find it on.
            Platform.AdService ad = (Platform.AdService)PlatformSpecificServicesProvider.Services.Ad;
            try
            {
                ad.IsOfferVideoAvailable = false;
                // The tabs are switched away and back so the gem page reads the new availability:
                // the button is not interactable and a click adds nothing.
                World.Run("click ApplicationEntry/Shop/Tabs/Tower", "click ApplicationEntry/Shop/Tabs/Gem");
                Assert.Contains("interactable=False", Shown("ApplicationEntry/Shop/Pages/Gem/FreeGems"));
                World.Run("click ApplicationEntry/Shop/Pages/Gem/FreeGems");
                Assert.Equal(55, Config.Instance.NumberDiamond);
            }
            finally { ad.IsOfferVideoAvailable = true; }

            // Restore reports 0 items, and the UI locker is gone afterwards.
            World.Run("click ApplicationEntry/Shop/Close", "click MenuServices/Restore");
            Assert.Contains("Restored 0 items", Shown("ApplicationEntry/MessagePopup/Message"));
            Assert.Contains("no active object", Shown("ApplicationEntry/UiLocker"));
        }

        [Fact]
        public void AnalyticsSoundsAndTheBattleEntrySignals()
        {
            // Console output is captured and the static battle events are counted; finally
            // restores the output and removes both handlers so nothing leaks into other tests.
            TextWriter stdout = Console.Out;
            StringWriter log = new StringWriter();
            Console.SetOut(log);
            int loaded = 0, unloaded = 0;
            Action onLoaded = () => loaded++, onUnloaded = () => unloaded++;
            GameplayEntry.Loaded += onLoaded;
            GameplayEntry.Unloaded += onUnloaded;
            try
            {
                World.Start();
                World.Run("click MenuServices/Restore");
                // A button click plays the button_click clip; once sound is off and the earlier
                // clip has had a second to end, a click plays nothing.
                AudioSource click = GameObject.Find("MenuServices/Restore").GetComponent<AudioSource>();
                Assert.True(click.isPlaying);
                Assert.Equal("button_click", click.clip.name);
                Config.Instance.Sound = false;
                World.Run("wait 1", "click MenuServices/Restore");
                Assert.False(click.isPlaying);

                World.Run("wait 0.1");
                // Kill progress is added before the gameplay scene is entered and left, about two
                // seconds later.
                Service.QuestUpdater.UpdateCriterionValue(QuestCriterion.KillEnemy_EnemyId, 1, 3);
                UnityEngine.SceneManagement.SceneManager.LoadScene("gameplay");
                World.Run("wait 2");
                UnityEngine.SceneManagement.SceneManager.LoadScene("mainmenu");
                World.Run("wait 0.1");
            }
            finally
            {
                Console.SetOut(stdout);
                GameplayEntry.Loaded -= onLoaded;
                GameplayEntry.Unloaded -= onUnloaded;
            }
            string output = log.ToString();
            Assert.Contains("[Analytics] screen: Main Menu", output);
            Assert.Contains("[Analytics] event: Main Menu Button / Click Button / Button Restore / 0", output);
            Assert.Contains("[Analytics] screen: Gameplay", output);
            // The play time is parsed with the invariant culture, so the "." matches on any
            // locale, and must lie near the two seconds spent in the battle.
            string played = System.Text.RegularExpressions.Regex.Match(output, @"GamePlay / Play Time / Seconds / ([\d.]+)").Groups[1].Value;
            Assert.InRange(float.Parse(played, System.Globalization.CultureInfo.InvariantCulture), 1.9f, 2.1f);
            Assert.Equal(1, loaded);
            Assert.Equal(1, unloaded);
            // After the battle the quest's progress, 3 kills, is saved as JSON under its
            // PlayerPrefs key.
            Assert.Contains("\"criterionValue\":3", PlayerPrefs.GetString("QuestScriptableObject/Daily_KillEnemies"));
        }
    }
}
