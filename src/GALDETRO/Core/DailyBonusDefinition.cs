/*
 * Loads the daily bonus reward table from Resources on the first access of Instance. The table is
 * a serialized list of amounts indexed by 0-based day number, stored as a ScriptableObject.
 */
using UnityEngine;
using System.Collections.Generic;

namespace GALDETRO.Core
{
    public class DailyBonusDefinition : ScriptableObject
    {
        private const string assetName = "DailyBonusDefinition_ASSET";

        [SerializeField]
        private List<int> rewards = new List<int>();

        DailyBonusDefinition() { }

        static DailyBonusDefinition instance = null;

        public static DailyBonusDefinition Instance
        {
            get
            {
                if(instance == null)
                {
                    // The asset must exist under Resources at the path built in LoadAsset.
                    // CreateAsset always returns null, so a missing asset leaves instance null
                    // when Initialize is reached.
                    instance = LoadAsset();

                    if(instance == null)
                    {
                        instance = CreateAsset();
                    }

                    instance.Initialize();
                }
                return instance;
            }
        }

        void Initialize() { }

        static DailyBonusDefinition CreateAsset()
        {
            return null;
        }

        static DailyBonusDefinition LoadAsset()
        {
            string assetPath = ApplicationConstances.ApplicationDataResourcePath + "/" + assetName;

            return Resources.Load<DailyBonusDefinition>(assetPath);
        }

        public int GetRewardForDay(int dayNumber)
        {
            // dayNumber is used directly as a list index and must be below the number of
            // configured rewards.
            return rewards[dayNumber];
        }
    }
}
