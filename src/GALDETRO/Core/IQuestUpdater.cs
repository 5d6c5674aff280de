/*
 * Contract for a hub that quests register and unregister with. Callers push increments keyed by
 * criterion and variation, and the hub signals completion through QuestCompleted.
 */
namespace GALDETRO.Core
{
    public interface IQuestUpdater
    {
        event QuestCompleletedHandler QuestCompleted;
        void Register(IQuest quest);
        void Unregister(IQuest quest);
        void UpdateCriterionValue(QuestCriterion criterion, int criterionVariation, float increasedValue, bool saveImmediately = false);
        /// <summary>
        /// Unlike UpdateCriterionValue, saveImmediately has no default value here, so every caller
        /// must pass it.
        /// </summary>
        void UpdateCriterionValueExclusive(QuestCriterion questCriterion, int criterionVariation, float increasedValue, bool saveImmediately);
        void SetCurrentCharacterId(int characterId);
        void SaveAllRegisteredQuests();
    }
}
