/*
 * Shows the player's achievements as quests and handles reward claims for them. GetQuests builds
 * one quest per entry of the stored achievement levels, in index order, so a list position is also
 * an achievement index. A claim pays the reward and raises that achievement's level. It saves the
 * progress and hands the new level's quest to the quest updater. It then refreshes the panel so
 * the list and the completed count are redrawn.
 */
using GALDETRO.Core.MainMenu.HelperComponent;
using GALDETRO.Core.PlayerData;

namespace GALDETRO.Core.MainMenu.HelperComponent
{
    /// <summary>
    /// UI for achievements list
    /// </summary>
    public class AchievementsViewPanel : QuestsViewPanelController
    {
        #region QuestsViewPanelController
        /// <summary>
        /// Each level is clamped by the definition, so a level past the last one still yields a
        /// quest instead of failing.
        /// </summary>
        protected override IQuest[] GetQuests()
        {
            int[] achievementLevels = PlayerDataManager.Instance.AchievementProgress.Data.AchievementsLevels;
            int numberOfAchievements = achievementLevels.Length;
            IQuest[] quests = new IQuest[numberOfAchievements];
            for (int i = 0; i < numberOfAchievements; i++)
            {
                quests[i] = AchievementsDefinition.Instance.GetQuestWithClampedLevel(i, achievementLevels[i]);
            }
            return quests;
        }

        /// <summary>
        /// idInListView is used as the achievement index; this holds because GetQuests fills the
        /// list in achievement order.
        /// </summary>
        protected override void QuestListView_PlayerClaimReward(IQuest quest, int idInListView)
        {
            ClaimReward(quest);

            // The level is raised before the updater registration below, which reads the levels
            // again and so registers the next level's quest.
            PlayerDataManager.Instance.AchievementProgress.Data.LevelUp(idInListView);
            PlayerDataManager.Instance.AchievementProgress.SaveData();
            RegisterAchievementToUpdater(idInListView);

            Refresh();
        }

        protected override int TotalQuestsCount { get { return AchievementsDefinition.Instance.TotalQuestsCount; } }
        protected override int CompletedQuestsCount { get { return AchievementsDefinition.Instance.CompletedQuestsCount; } }
        #endregion

        #region methods
        /// <summary>
        /// Achievements that track all levels at once are skipped here. Otherwise the quest for the
        /// current level is registered only while it is not yet completed. For example, if the new
        /// level's goal is already met, nothing is registered.
        /// </summary>
        private void RegisterAchievementToUpdater(int achievementId)
        {
            int[] achievementLevels = PlayerDataManager.Instance.AchievementProgress.Data.AchievementsLevels;
            AchievementPrototype achievementPrototype = AchievementsDefinition.Instance.GetAchievementPrototype(achievementId);
            if (achievementPrototype.TrackAllLevelsSimultaneously == false)
            {
                int level = achievementLevels[achievementId];
                IQuest quest = AchievementsDefinition.Instance.GetQuestWithClampedLevel(achievementId, level);

                if (quest.Completed == false)
                {
                    Architecture.MonoBehaviourSingleton<ApplicationEntry>.Instance.Service.QuestUpdater.Register(quest);
                }
            }
        }
        #endregion
    }
}
