/*
 * A quest asset that pairs fixed design settings with writable progress Data from its
 * WritableScriptableObject base. Progress grows through IncreaseCriterionValue, and the quest is
 * completed once the progress reaches requiredCriterionValue. ResetQuest copies the default data
 * back over the current data. The name and description may contain a {0} placeholder, which is
 * filled with the required value or with a progress text.
 */
using UnityEngine;
using System;
using GALDETRO.Core.Architecture.Helper;
using GALDETRO.Core.Architecture.WritableData;

namespace GALDETRO.Core
{
	[Serializable]
	[CreateAssetMenu(fileName = "Quest", menuName = "GALDETRO/Quest")]
	public class QuestScriptableObject : WritableScriptableObject<QuestData>, IQuest
	{
        [Header("Quest info")]
		[SerializeField]
		private string questName;

		[SerializeField, Multiline]
		private string description;

		[SerializeField]
		private Sprite questIcon;

		[SerializeField, Space]
		private QuestCriterion criterion;

		[SerializeField]
		private float requiredCriterionValue;

		[SerializeField]
		private QuestContext context;

        [SerializeField]
        private int reward;

		[SerializeField]
		private int criterionVariation = -1;

		/// <summary>
		/// NonSerialized, so this flag is never saved with the asset and starts false on each load.
		/// </summary>
		[NonSerialized]
		private bool meetCurrentConditionFlag;

		public float RequiredCriterionValue
		{
			get { return requiredCriterionValue; }
		}

		public string QuestName
		{
			get { return questName; }
		}

		public Sprite QuestIcon
		{
			get { return questIcon; }
		}

		/// <summary>
		/// Example: with a required value of 10, a progress of 10 or 12.5 counts as completed and
		/// 9.9 does not. Progress is not capped at the required value.
		/// </summary>
		public bool Completed
		{
			get { return Data.criterionValue >= requiredCriterionValue; }
		}

		public QuestContext Context
		{
			get { return context; }
		}

		public QuestCriterion Criterion
		{
			get { return criterion; }
		}

	    public int Reward
	    {
            get { return reward; }
	    }

		public float CriterionValue
		{
			get { return Data.criterionValue; }
		}

		public bool RewardedFlag
		{
			get { return Data.rewardedFlag; }
			set { Data.rewardedFlag = value; }
		}

		public string Description
		{
			// The {0} in the description is replaced by the required value, for example "Win {0}
			// games" becomes "Win 5 games".
			get { return string.Format(description, requiredCriterionValue); }
		}

		public bool MeetCurrentConditionFlag
		{
			get { return meetCurrentConditionFlag; }
			set { meetCurrentConditionFlag = value; }
		}

		public int CriterionVariation
		{
			get { return criterionVariation; }
		}

		public void IncreaseCriterionValue(float increment)
		{
			Data.criterionValue += increment;
		}

		public void ResetQuest()
		{
			CopyDefaultDataToCurrentData();
		}

		/// <summary>
		/// In the editor, a {0} in the name is filled in once with the required value. The
		/// placeholder is then gone, so later edits to the required value do not update the name.
		/// </summary>
		public override void OnValidate()
		{
			base.OnValidate();
			if (questName.Contains("{0}"))
			{
				questName = string.Format(questName, requiredCriterionValue);
			}
		}

		public string GetProgressDescription()
		{
			// Example with a required value of 10: a progress of 13.7 clamps to 10 and gives
			// "10/10", while 3.6 is truncated by the int cast to 3 and gives "3/10".
			var currentValue = (int)Mathf.Clamp(CriterionValue, 0, requiredCriterionValue);
			return string.Format(description, string.Format("{0:0}/{1}", currentValue, requiredCriterionValue));
		}

		public string GetProgressDescription(string progressColor)
		{
			var currentValue = (int)Mathf.Clamp(CriterionValue, 0, requiredCriterionValue);
			// The progress text is wrapped in a [color]...[-] tag, and both numbers are passed
			// through NumberReducer.ToMegaFormat.
			return string.Format(description, string.Format("[{0}]{1}/{2}[-]", progressColor,
							NumberReducer.ToMegaFormat(currentValue),
							NumberReducer.ToMegaFormat(requiredCriterionValue)));
		}
	}
}
