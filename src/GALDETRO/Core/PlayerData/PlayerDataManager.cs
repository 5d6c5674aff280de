/*
 * Gives one access point to the player's daily bonus, achievement and daily quest progress. Each
 * is a progress asset assigned in the inspector on a ScriptableObject loaded from Resources.
 * Instance loads the asset on first access and keeps it, and the properties hand out the stored
 * references through their interfaces.
 */
using UnityEngine;

namespace GALDETRO.Core.PlayerData
{
    public class PlayerDataManager : ScriptableObject, IPlayerDataManager
    {
        private const string assetName = "PlayerDataManager_ASSET";

        PlayerDataManager() { }

        [SerializeField]
        DailyBonusProgress dailyBonusProgress;
        [SerializeField]
        AchievementProgress achievementProgress;
        [SerializeField]
        DailyQuestProgress dailyQuestProgress;

        static PlayerDataManager instance = null;

        public static IPlayerDataManager Instance
        {
            get
            {
                if (instance == null)
                {
                    // CreateAsset always returns null, so the asset must be present in Resources
                    // or instance is still null when Initialize is reached.
                    instance = LoadAsset();

                    if (instance == null)
                    {
                        instance = CreateAsset();
                    }

                    instance.Initialize();
                }
                return instance;
            }
        }

        void Initialize() { }

        static PlayerDataManager CreateAsset()
        {
            return null;
        }

        static PlayerDataManager LoadAsset()
        {
            string assetPath = ApplicationConstances.ApplicationDataResourcePath + "/" + assetName;

            return Resources.Load<PlayerDataManager>(assetPath);
        }

        /// <summary>
        /// Returns whatever reference the asset holds, which is null if the field was left
        /// unassigned.
        /// </summary>
        public IDailyBonusProgress DailyBonusProgress { get { return dailyBonusProgress; } }

        public IAchievementProgress AchievementProgress { get { return achievementProgress; } }

        public IDailyQuestProgress DailyQuestProgress { get { return dailyQuestProgress; } }

        public void OnValidate()
        {

        }
    }
}
