/*
 * Keeps the quests for the current day, taken from DailyQuestsDefinition, and registers them with
 * the application's quest updater. On Awake, and each time the date-change detector fires, it asks
 * the player's daily progress data whether a refresh is due. When a refresh happens, or when no
 * quests are loaded yet, it unregisters the old quests and loads the list for the stored day
 * number. It resets their progress only on a real refresh, registers the ones not yet completed,
 * and raises QuestsChanged if any quests exist.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GALDETRO.Core.Architecture;
using GALDETRO.Core.PlayerData;

namespace GALDETRO.Core
{
	public class DailyQuestService : MonoBehaviour, IDailyQuestService
	{
		private List<IQuest> currentQuests = new List<IQuest>();

		public event Action QuestsChanged;

		/// <summary>
		/// Returns a new array on each call, so callers cannot change the internal list.
		/// </summary>
		public IQuest[] CurrentQuests
		{
			get { return currentQuests.ToArray(); }
		}

		public int CurrentTotalQuestsCount
		{
			get { return currentQuests.Count; }
		}

		public int CurrentCompletedQuestsCount
		{
			get
			{
				int result = 0;
				foreach (var quest in currentQuests)
				{
					if (quest.Completed && quest.RewardedFlag)
					{
						result++;
					}
				}
				return result;
			}
		}

		public void Awake()
		{
			TryRefreshCurrentQuests();
			MonoBehaviourSingleton<ApplicationEntry>.Instance.Service.DateChangeDetector.DateChanged += DateChangeDetector_DateChanged;
		}

		private void DateChangeDetector_DateChanged()
		{
			TryRefreshCurrentQuests();
		}

		private void TryRefreshCurrentQuests()
		{
			var data = PlayerDataManager.Instance.DailyQuestProgress.Data;

			// Checked before any loading, so the first call after startup loads quests even when
			// the day has not changed.
			var noQuest = currentQuests.Count == 0;
			var refreshed = false;
			if (data.ShouldRefresh)
			{
				data.Refresh();
				refreshed = true;
				// Saves the refreshed progress data at once, before the quests for its day number
				// are loaded.
				PlayerDataManager.Instance.DailyQuestProgress.SaveData();
			}

			if (refreshed || noQuest)
			{
				// The old quests are unregistered before the list is replaced; otherwise they
				// would stay registered with no way to reach them.
				UnregisterCurrentQuests();
				LoadQuests(data.LastDayNumber);
				if (refreshed)
				{
					// Progress is wiped only on a real refresh, so restarting on the same day
					// keeps saved progress.
					ResetQuestsProgress(currentQuests.ToArray());
				}
				RegisterCurrentQuests();

				// The event is skipped when the day has no quests defined.
				if (currentQuests.Count > 0)
				{
					if (QuestsChanged != null)
					{
						QuestsChanged.Invoke();
					}
				}
			}
		}

		private void ResetQuestsProgress(IQuest[] quests)
		{
			foreach (var quest in quests)
			{
				quest.ResetQuest();
				quest.SaveData();
			}
		}

		private void UnregisterCurrentQuests()
		{
			var questsUpdater = MonoBehaviourSingleton<ApplicationEntry>.Instance.Service.QuestUpdater;
			foreach (var quest in currentQuests)
			{
				questsUpdater.Unregister(quest);
			}
		}

		private void RegisterCurrentQuests()
		{
			var questsUpdater = MonoBehaviourSingleton<ApplicationEntry>.Instance.Service.QuestUpdater;
			foreach (var quest in currentQuests)
			{
				if (quest == null)
				{
					GALDETROLog.LogWarning("Quest null", this);
					continue;
				}

				// Completed quests are left unregistered, so they receive no further progress
				// updates.
				if (quest.Completed == false)
				{
					questsUpdater.Register(quest);
				}
			}
		}

		private void LoadQuests(int dayNumber)
		{
			currentQuests = new List<IQuest>(DailyQuestsDefinition.Instance.GetQuestsForDay(dayNumber));
		}
	}
}
