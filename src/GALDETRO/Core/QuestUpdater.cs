/*
 * The hub quests register with: gameplay reports criterion increments to it, and it passes them
 * on to the registered quests of that criterion whose variation matches (a quest's -1 matches any
 * variation, except in the exclusive form) and whose character is the current one or any. A quest
 * that reaches its value is saved, unregistered and reported through QuestCompleted.
 */
using System.Collections.Generic;

namespace GALDETRO.Core
{
    public class QuestUpdater : IQuestUpdater
    {
        private readonly List<IQuest> quests = new List<IQuest>();
        private int currentCharacterId = -1;

        public event QuestCompleletedHandler QuestCompleted;

        public void Register(IQuest quest)
        {
            if (!quests.Contains(quest))
            {
                quests.Add(quest);
            }
        }

        public void Unregister(IQuest quest)
        {
            quests.Remove(quest);
        }

        public void UpdateCriterionValue(QuestCriterion criterion, int criterionVariation, float increasedValue, bool saveImmediately = false)
        {
            UpdateQuests(criterion, criterionVariation, increasedValue, saveImmediately, false);
        }

        public void UpdateCriterionValueExclusive(QuestCriterion questCriterion, int criterionVariation, float increasedValue, bool saveImmediately)
        {
            UpdateQuests(questCriterion, criterionVariation, increasedValue, saveImmediately, true);
        }

        public void SetCurrentCharacterId(int characterId)
        {
            currentCharacterId = characterId;
        }

        public void SaveAllRegisteredQuests()
        {
            foreach (var quest in quests)
            {
                quest.SaveData();
            }
        }

        private void UpdateQuests(QuestCriterion criterion, int criterionVariation, float increasedValue, bool saveImmediately, bool exclusive)
        {
            foreach (var quest in quests.ToArray())
            {
                if (quest.Criterion != criterion
                    || (quest.CriterionVariation != criterionVariation && (exclusive || quest.CriterionVariation != -1))
                    || (quest.Context.CharacterId != -1 && quest.Context.CharacterId != currentCharacterId))
                {
                    continue;
                }

                quest.IncreaseCriterionValue(increasedValue);
                if (quest.Completed)
                {
                    quest.SaveData();
                    Unregister(quest);
                    if (QuestCompleted != null)
                    {
                        QuestCompleted(quest);
                    }
                }
                else if (saveImmediately)
                {
                    quest.SaveData();
                }
            }
        }
    }
}
