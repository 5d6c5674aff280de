/*
 * The hub quests register with: gameplay reports criterion increments to it, and it passes them
 * on to the matching registered quests. Its behaviour is not written yet.
 */
namespace GALDETRO.Core
{
    public class QuestUpdater : IQuestUpdater
    {
        public event QuestCompleletedHandler QuestCompleted;

        public void Register(IQuest quest)
        {
        }

        public void Unregister(IQuest quest)
        {
        }

        public void UpdateCriterionValue(QuestCriterion criterion, int criterionVariation, float increasedValue, bool saveImmediately = false)
        {
        }

        public void UpdateCriterionValueExclusive(QuestCriterion questCriterion, int criterionVariation, float increasedValue, bool saveImmediately)
        {
        }

        public void SetCurrentCharacterId(int characterId)
        {
        }

        public void SaveAllRegisteredQuests()
        {
        }
    }
}
