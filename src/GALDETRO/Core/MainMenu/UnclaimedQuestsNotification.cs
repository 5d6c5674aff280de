/*
 * Shows a notification object while any enabled quest source has a completed quest whose reward
 * has not been claimed. Achievements and daily quests are counted separately, each behind its own
 * inspector flag, and the counts are added together.
 */
using GALDETRO.Core.Architecture.UI;
using GALDETRO.Core.PlayerData;
using UnityEngine;
using Architecture = GALDETRO.Core.Architecture;

namespace GALDETRO.Core.MainMenu
{
    /// <summary>
    /// Notification after compile quest 
    /// </summary>
    public class UnclaimedQuestsNotification : ContentSetter
    {
        #region fields and property
        [SerializeField]
        [Header("UnclaimedQuestsNotification")]
        private GameObject notificationGameObject;

        /// <summary>
        /// When false, achievements are left out of the count.
        /// </summary>
        [SerializeField]
        private bool achievementsCount = true;

        /// <summary>
        /// When false, daily quests are left out of the count.
        /// </summary>
        [SerializeField]
        private bool dailyQuestsCount = true;
        #endregion

        #region ContentSetter
        protected override void SetContent()
        {
            int unclaimedQuests = 0;

            if (this.achievementsCount)
            {
                unclaimedQuests += this.GetNumberOfUnclaimedAchievements();
            }

            if (this.dailyQuestsCount)
            {
                unclaimedQuests += this.GetNumberOfUnclaimedDailyQuests();
            }

            // Any total above zero shows the object, and zero hides it; with both flags off the
            // object is always hidden.
            this.notificationGameObject.SetActive(unclaimedQuests > 0);
        }

        /// <summary>
        /// Builds the same clamped-level quests as the achievements panel and counts those in the
        /// state where the row would show its completed, unclaimed button.
        /// </summary>
        private int GetNumberOfUnclaimedAchievements()
        {
            int numOfUnclaimedAchievements = 0;

            int[] achievementLevels = PlayerDataManager.Instance.AchievementProgress.Data.AchievementsLevels;
            for (int i = 0; i < achievementLevels.Length; i++)
            {
                IQuest quest = AchievementsDefinition.Instance.GetQuestWithClampedLevel(i, achievementLevels[i]);
                if (quest.Completed && !quest.RewardedFlag)
                {
                    numOfUnclaimedAchievements++;
                }
            }

            return numOfUnclaimedAchievements;
        }

        /// <summary>
        /// Counts the daily quest service's current quests that are completed but not rewarded.
        /// </summary>
        private int GetNumberOfUnclaimedDailyQuests()
        {
            int numOfUnclaimedQuests = 0;

            int dayNumber = PlayerDataManager.Instance.DailyQuestProgress.Data.LastDayNumber;
            foreach (IQuest quest in Architecture.MonoBehaviourSingleton<ApplicationEntry>.Instance.Service.DailyQuest.CurrentQuests)
            {
                if (quest.Completed && !quest.RewardedFlag)
                {
                    numOfUnclaimedQuests++;
                }
            }

            return numOfUnclaimedQuests;
        }
        #endregion
    }
}
