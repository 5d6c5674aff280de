/*
 * The player's place in the daily quest cycle, readable and writable, with SaveData to keep it.
 */
using GALDETRO.Core.Architecture.WritableData;

namespace GALDETRO.Core.PlayerData
{
    public interface IDailyQuestProgress : IWritableData<DailyQuestProgressData>
    {
    }
}
