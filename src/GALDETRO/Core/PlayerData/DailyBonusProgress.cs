/*
 * Tracks a daily bonus streak: the inherited day number, whether the current day's reward was
 * claimed, and whether its value should be doubled.
 */
using UnityEngine;
using GALDETRO.Core.Architecture.WritableData;

namespace GALDETRO.Core.PlayerData
{
    [CreateAssetMenu(fileName = "DailyBonusProgress", menuName = "GALDETRO/PlayerData/DailyBonusProgress")]
    public class DailyBonusProgress : WritableScriptableObject<DailyBonusProgressData>, IDailyBonusProgress
    {
    }

    [System.Serializable]
    public class DailyBonusProgressData : DailyProgressData
    {
        [SerializeField]
        private bool rewarded = false;
        public bool Rewarded
        {
            get { return rewarded; }
            set { rewarded = value; }
        }

        [SerializeField]
        private bool shouldDoubleValue;

        public bool ShouldDoubleValue
        {
            get { return shouldDoubleValue; }
            set { shouldDoubleValue = value; }
        }

        protected override void RefreshDayNumber(System.DateTime lastDate, System.DateTime currentDate)
        {
            // The claim flag is read before it is cleared. This lets the new day start unclaimed
            // while the streak decision still uses the previous claim.
            var rewarded = Rewarded;
            Rewarded = false;

            if (currentDate < lastDate)
            {
                LastDayNumber = 0;
                return;
            }

            var differenceDays = Mathf.Abs((currentDate - lastDate).Days);
            // A gap of more than one day restarts the streak at 0, and that includes the first
            // refresh, when stored ticks of 0 date back to year 1. A gap of 0 or 1 day advances
            // the streak only if the last reward was claimed; for example, day 4 of 5, claimed,
            // becomes 5 and wraps to 0.
            if (differenceDays > 1)
            {
                LastDayNumber = 0;
            }
            else if (rewarded)
            {
                LastDayNumber++;
                if (LastDayNumber >= NumberOfDays)
                    LastDayNumber = 0;
            }
        }
    }
}
