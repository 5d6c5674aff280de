/*
 * Moves a daily quest day number through a repeating cycle of NumberOfDays days, advancing it by
 * the days elapsed since the last refresh.
 */
using UnityEngine;
using GALDETRO.Core.Architecture.WritableData;

namespace GALDETRO.Core.PlayerData
{
    [CreateAssetMenu(fileName = "DailyQuestProgress", menuName = "GALDETRO/PlayerData/DailyQuestProgress")]
    public class DailyQuestProgress : WritableScriptableObject<DailyQuestProgressData>, IDailyQuestProgress
    {
        public override void OnValidate()
        {
            base.OnValidate();
        }
    }

    [System.Serializable]
    public class DailyQuestProgressData : DailyProgressData
    {
        protected override void RefreshDayNumber(System.DateTime lastDate, System.DateTime currentDate)
        {
            if (lastDate == currentDate)
                return;

            if (LastDateTicks == 0L)
            {
                LastDayNumber = 0;
            }
            else
            {
                // With 5 days, day 3 plus 4 elapsed days gives (3 + 4) % 5 = 2. Abs makes a clock
                // set back by 2 days advance the number by 2 as well.
                LastDayNumber = (LastDayNumber + Mathf.Abs((currentDate - lastDate).Days)) % NumberOfDays;
            }
        }
    }
}
