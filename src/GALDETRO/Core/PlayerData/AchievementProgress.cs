/*
 * Keeps one level per achievement in a serialized list indexed by achievement id, stored in a
 * ScriptableObject asset.
 */
using UnityEngine;
using GALDETRO.Core.Architecture.WritableData;
using System.Collections.Generic;

namespace GALDETRO.Core.PlayerData
{
    [CreateAssetMenu(menuName = "GALDETRO/PlayerData/AchivementProgress")]
    public class AchievementProgress : WritableScriptableObject<AchievementProgressData>, IAchievementProgress
    {
        public override void OnValidate()
        {
        }
    }

    [System.Serializable]
    public class AchievementProgressData
    {
        [SerializeField]
        private List<int> achievementsLevels = new List<int>();

        /// <summary>
        /// ToArray returns a fresh copy on each call, so callers cannot change the stored levels
        /// through it.
        /// </summary>
        public int[] AchievementsLevels { get { return achievementsLevels.ToArray(); } }

        public void LevelUp(int achievementId)
        {
            // The id must already have an entry. Nothing here adds entries, so an unseen id throws
            // ArgumentOutOfRangeException.
            achievementsLevels[achievementId]++;
        }
    }
}
