/*
 * At startup, registers achievement quests with the application quest updater, using the player's
 * saved level for each achievement. Start walks every definition index and skips any definition
 * with no levels. RegisterQuestFor registers either the single quest at the saved level, clamped
 * by the definition, or every quest of an achievement that tracks all levels at once.
 * RegisterQuest drops null and completed quests.
 */
using GALDETRO.Core.Architecture;
using GALDETRO.Core.PlayerData;
using UnityEngine;

namespace GALDETRO.Core.AppEntry.Controller
{
    /// <summary>
    /// Register achievement quests to quest updater at startup and set levels with user's sessions.
    /// </summary>
    public class AchievementQuestsLoader : MonoBehaviour
    {
        #region MonoBehaviour methods
        public void Start()
        {
            int[] achievementLevels = PlayerDataManager.Instance.AchievementProgress.Data.AchievementsLevels;
            AchievementsDefinition definition = AchievementsDefinition.Instance;
            IQuestUpdater questUpdater = MonoBehaviourSingleton<ApplicationEntry>.Instance.Service.QuestUpdater;

            // Iterate
            for (int i = 0; i < definition.DefinitionsCount; i++)
            {
                // An achievement with no levels is logged and left unregistered.
                if (definition.GetNumberOfLevels(i) == 0)
                {
                    Debug.LogWarning("achievementsDefinition.GetNumberOfLevels(i) == 0", this);
                    continue;
                }
                // Set the achievement quest to the concreting level it should be.
                RegisterQuestFor(achievementLevels, definition, questUpdater, i);
            }
        }
        #endregion

        #region AchievementQuestsLoader
        /// <summary>
        /// achievementLevels is indexed by the same index as the definitions, so it needs an entry
        /// for every index below DefinitionsCount.
        /// </summary>
        void RegisterQuestFor(int[] achievementLevels, AchievementsDefinition achievementsDefinition, IQuestUpdater questUpdater, int achievementId)
        {
            var achievement = achievementsDefinition.GetAchievementPrototype(achievementId);

            // Check if this achievement tracks all its levels simultaneously
            if (!achievement.TrackAllLevelsSimultaneously)
            {
                // Get the quest with correct level and register it
                var quest = achievementsDefinition.GetQuestWithClampedLevel(achievementId, achievementLevels[achievementId]);
                RegisterQuest(questUpdater, quest);
            }
            else
            {
                // Here the saved level is not used, and each of the achievement's quests is
                // registered.
                for (int i = 0; i < achievement.QuestsCount; i++)
                {
                    RegisterQuest(questUpdater, achievement.GetQuest(i));
                }
            }
        }

        void RegisterQuest(IQuestUpdater questUpdater, IQuest quest)
        {
            if (quest != null)
            {
                // Completed quests are left out, so the updater only tracks unfinished ones.
                if (!quest.Completed)
                {
                    questUpdater.Register(quest);
                }
            }
            else
            {
                GALDETROLog.LogWarning(string.Format("Quest null", this));
                return;
            }
        }
        #endregion
    }
}
