using UnityEngine;

namespace GALDETRO.Core
{
	public enum QuestCriterion
	{
		Invalid = 0,
		Kill,
		Survive,
	}
}
