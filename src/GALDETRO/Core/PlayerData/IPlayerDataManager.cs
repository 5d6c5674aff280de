/*
 * Gathers daily bonus, daily quest and achievement progress behind three read-only properties.
 */
namespace GALDETRO.Core.PlayerData
{
    public interface IPlayerDataManager
    {
        IDailyBonusProgress DailyBonusProgress { get; }
        IDailyQuestProgress DailyQuestProgress { get; }
        IAchievementProgress AchievementProgress { get; }
    }

}
