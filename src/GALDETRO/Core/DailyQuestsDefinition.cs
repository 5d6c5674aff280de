/*
 * A singleton asset, loaded from Resources on first access, that stores one list of quest assets
 * per day, indexed by day number. DailyQuestService reads a day's quests from it as an array.
 */
using UnityEngine;
using System.Collections.Generic;

namespace GALDETRO.Core
{
	public class DailyQuestsDefinition : ScriptableObject
	{
		/// <summary>
		/// The wrapper class lets the Unity serializer store a list of lists, which it cannot
		/// serialize directly.
		/// </summary>
		[System.Serializable]
		private class OneDayQuestsDefinition
		{
			public List<QuestScriptableObject> quests = new List<QuestScriptableObject>();
		}

		private const string assetName = "DailyQuestsDefinition_ASSET";

		private DailyQuestsDefinition()
		{
			
		}

		private static DailyQuestsDefinition instance = null;

		#region Data
		[SerializeField]
		private List<OneDayQuestsDefinition> days = new List<OneDayQuestsDefinition>();
		#endregion

		public static DailyQuestsDefinition Instance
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

		private static DailyQuestsDefinition CreateAsset()
		{
			return null;
		}

		private static DailyQuestsDefinition LoadAsset()
		{
			var resPath = ApplicationConstances.ApplicationDataResourcePath + "/" + assetName;
			return Resources.Load<DailyQuestsDefinition>(resPath);
		}

		public int DefinitionsCount
		{
			get { return days.Count; }
		}

		/// <summary>
		/// dayNumber must be between 0 and DefinitionsCount-1, or the lookup throws. Each call
		/// builds a new array that holds the same quest asset instances.
		/// </summary>
		public IQuest[] GetQuestsForDay(int dayNumber)
		{
			return days[dayNumber].quests.ToArray();
		}
	}
}
