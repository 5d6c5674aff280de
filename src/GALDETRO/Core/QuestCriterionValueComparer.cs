/*
 * Orders quest assets by ascending RequiredCriterionValue. Equal values return 0, so the relative
 * order of those quests is left to the sorting algorithm.
 */
using UnityEngine;
using System.Collections.Generic;

namespace GALDETRO.Core
{
	public class QuestCriterionValueComparer : IComparer<QuestScriptableObject>
	{
		public int Compare(QuestScriptableObject x, QuestScriptableObject y)
		{
			if (x.RequiredCriterionValue > y.RequiredCriterionValue)
			{
				return 1;
			}
			else if (x.RequiredCriterionValue < y.RequiredCriterionValue)
			{
				return -1;
			}
			else
			{
				return 0;
			}
		}
	}
}
