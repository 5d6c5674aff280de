/*
 * Today's daily quests, how many there are and how many are completed and claimed, and an event
 * raised when the set of quests changes.
 */
using System;

namespace GALDETRO.Core
{
    public interface IDailyQuestService
    {
        event Action QuestsChanged;
        IQuest[] CurrentQuests { get; }
        int CurrentTotalQuestsCount { get; }
        int CurrentCompletedQuestsCount { get; }
    }
}
