/*
 * Stores achievements as ordered lists of quest assets, where a quest's list index is its level.
 * AchievementsDefinition is a singleton asset, loaded from Resources on first access and cached.
 * Its counters add up the totals of each AchievementPrototype. A quest counts as completed only
 * when it has reached its required value and has also been flagged as rewarded. Callers look up
 * quests by achievement index and level, and GetQuestWithClampedLevel first forces the level into
 * the valid range.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace GALDETRO.Core
{
	[Serializable]
	public class AchievementPrototype
	{
		[SerializeField] private string name;
		[SerializeField] private bool trackAllLevelsSimultaneously;

		[Header("Quests path")]
		[SerializeField] private UnityEngine.Object questsPathObject;
		[SerializeField] private string questsPath;
		[SerializeField] private List<QuestScriptableObject> quests = new List<QuestScriptableObject>();

		public int TotalQuestsCount
		{
			get { return quests.Count; }
		}

		/// <summary>
		/// Counts only quests that are both completed and flagged rewarded, so a finished quest
		/// whose reward has not been claimed adds nothing.
		/// </summary>
		public int CompletedQuestsCount
		{
			get
			{
				int result = 0;
				foreach (var quest in quests)
				{
					if (quest.Completed && quest.RewardedFlag)
					{
						result++;
					}
				}
				return result;
			}
		}

		public int QuestsCount
		{
			get { return quests.Count; }
		}

		public bool TrackAllLevelsSimultaneously
		{
			get { return trackAllLevelsSimultaneously; }
		}

		/// <summary>
		/// level is used directly as the list index, so a value outside 0..QuestsCount-1 throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		public IQuest GetQuest(int level)
		{
			return quests[level];
		}

		public void DevTool_AutoFill()
		{

		}
	}

	public class AchievementsDefinition : ScriptableObject
	{
		private const string assetName = "AchievementsDefinition_ASSET";

		private AchievementsDefinition()
		{

		}

		private static AchievementsDefinition instance = null;

		#region Data
		[SerializeField]
		private List<AchievementPrototype> achievements = new List<AchievementPrototype>();

		#endregion

		/// <summary>
		/// Resolved once: the first access loads the asset into the static field and every later
		/// access returns that same object.
		/// </summary>
		public static AchievementsDefinition Instance
		{
			get
			{
				if (instance == null)
				{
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

		private void Initialize()
		{

		}

		private static AchievementsDefinition CreateAsset()
		{
			return null;
		}

		private static AchievementsDefinition LoadAsset()
		{
			// The asset must sit under a Resources folder at the shared application data path,
			// followed by assetName.
			var resPath = ApplicationConstances.ApplicationDataResourcePath + "/" + assetName;
			return Resources.Load<AchievementsDefinition>(resPath);
		}

		/// <summary>
		/// Sums every prototype's quest count, for example achievements with 3 and 5 levels give 8.
		/// </summary>
		public int TotalQuestsCount
		{
			get
			{
				int result = 0;
				foreach (var item in achievements)
				{
					result += item.TotalQuestsCount;
				}
				return result;
			}
		}

		public int CompletedQuestsCount
		{
			get
			{
				int result = 0;
				foreach (var item in achievements)
				{
					result += item.CompletedQuestsCount;
				}
				return result;
			}
		}

		public int DefinitionsCount
		{
			get { return achievements.Count; }
		}

		/// <summary>
		/// Example with 3 levels: anyLevel 7 clamps to 2 and -1 clamps to 0. With no levels the
		/// upper bound is -1, so the clamped index is still invalid and the lookup fails.
		/// </summary>
		public IQuest GetQuestWithClampedLevel(int achievementId, int anyLevel)
		{
			var level = Mathf.Clamp(anyLevel, 0, GetNumberOfLevels(achievementId) - 1);
			return GetQuest(achievementId, level);
		}

		public IQuest GetQuest(int achievementId, int level)
		{
			return achievements[achievementId].GetQuest(level);
		}

		public int GetNumberOfLevels(int achievementId)
		{
			return achievements[achievementId].QuestsCount;
		}

		public AchievementPrototype GetAchievementPrototype(int achievementId)
		{
			return achievements[achievementId];
		}

		[ContextMenu("AutoFill")]
		private void AutoFill()
		{

		}
	}
}
