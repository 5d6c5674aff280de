/*
 * Defines the quest contract, the criteria a quest can track and the delegate used to report a
 * completed quest. A quest pairs a criterion kind with an int variation and a float value, and its
 * progress changes through IncreaseCriterionValue and ResetQuest. SaveData is a separate call from
 * both.
 */
using GALDETRO.Core.PlayerData;
using UnityEngine;
namespace GALDETRO.Core
{
    public delegate void QuestCompleletedHandler(IQuest quest);

    public enum QuestCriterion
    {
        Build_TowerId,
        StartWaveEarly_WithinSeconds,
        BeatGameInHardMode_MapId,
        BeatGameInNightmareMode_MapId,
        BeatGameInNormalMode_MapId,
        BeatGame_MapId,
        KillEnemy_EnemyId,
        SellTower_TowerId,
        UpgradeTowerToUltimate1_TowerId,
        UpgradeTowerToUltimate2_TowerId,
        GetStars,
        UseSpecialWeapon_WeaponId,
    }

    public interface IQuest
    {
        string QuestName { get; }
        string Description { get; }
        Sprite QuestIcon { get; }
        QuestCriterion Criterion { get; }
        int CriterionVariation { get; }
        float CriterionValue { get; }
        QuestContext Context { get; }
        bool Completed { get; }
        int Reward { get; }
        /// <summary>
        /// These two flags are the only settable members, so code outside the quest can change them
        /// directly.
        /// </summary>
        bool RewardedFlag { get; set; }
        bool MeetCurrentConditionFlag { get; set; }
        string GetProgressDescription();
        string GetProgressDescription(string progressColor);
        void IncreaseCriterionValue(float increment);
        void ResetQuest();
        void SaveData();
    }
}
