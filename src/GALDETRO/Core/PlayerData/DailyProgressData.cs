/*
 * Base for day-by-day progress. It stores a day number, the ticks of the last refresh and a cycle
 * length (5 unless set in the asset). Refresh compares the stored and current local calendar
 * dates, lets the subclass update the day number, then stamps the current time.
 */
using System;
using UnityEngine;

namespace GALDETRO.Core.PlayerData
{
    [System.Serializable]
    public abstract class DailyProgressData
    {
        [SerializeField]
        private int numberOfDays = 5;
        [SerializeField]
        private int lastDayNumber;

        public int LastDayNumber
        {
            get { return lastDayNumber; }
            protected set { lastDayNumber = value; }
        }

        [SerializeField]
        private long lastDateTicks = 0L;

        public long LastDateTicks
        {
            get { return lastDateTicks; }
            private set { lastDateTicks = value; }
        }


        public bool ShouldRefresh
        {
            get
            {
                DateTime lastDate = new DateTime(LastDateTicks).Date;
                DateTime todayDate = DateTime.Now.Date;

                // Returns true whenever the calendar day differs, so stored ticks of 0 (year 1)
                // always report that a refresh is due.
                return lastDate != todayDate;
            }
        }

        public int NumberOfDays
        {
            get { return numberOfDays; }
        }

        public void Refresh()
        {
            var lastDate = new DateTime(LastDateTicks).Date;
            var currentDate = DateTime.Now.Date;

            // The hook runs before LastDateTicks is overwritten, because subclasses read the old
            // value.
            RefreshDayNumber(lastDate, currentDate);

            LastDateTicks = DateTime.Now.Ticks;
        }

        protected abstract void RefreshDayNumber(DateTime lastDate, DateTime currentDate);
    }
}
