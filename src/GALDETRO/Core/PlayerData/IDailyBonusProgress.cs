/*
 * The player's daily bonus streak, readable and writable, with SaveData to keep it.
 */
using GALDETRO.Core.Architecture.WritableData;

namespace GALDETRO.Core.PlayerData
{
    public interface IDailyBonusProgress : IWritableData<DailyBonusProgressData>
    {
    }
}
