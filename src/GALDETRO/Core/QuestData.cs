/*
 * Mutable progress for one quest, written by QuestScriptableObject: the accumulated criterion
 * value and whether the reward has been claimed.
 */
using UnityEngine;
using System;

namespace GALDETRO.Core
{
	[Serializable]
	public class QuestData
	{
		[SerializeField]
		public float criterionValue;

		[SerializeField]
		public bool rewardedFlag;
	}
}
