/*
 * The player's achievement levels, readable and writable, with SaveData to keep them.
 */
using GALDETRO.Core.Architecture.WritableData;

namespace GALDETRO.Core.PlayerData
{
    public interface IAchievementProgress : IWritableData<AchievementProgressData>
    {
    }
}
