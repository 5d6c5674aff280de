/*
 * Raises DateChanged when the calendar day changes while the game runs: CheckDate compares today
 * with the day it last saw.
 */
using System;

namespace GALDETRO.Core
{
    public class DateChangeDetector
    {
        private DateTime lastDate = DateTime.Now.Date;

        public event Action DateChanged;

        public void CheckDate()
        {
            DateTime today = DateTime.Now.Date;
            if (today != lastDate)
            {
                lastDate = today;
                if (DateChanged != null)
                {
                    DateChanged();
                }
            }
        }
    }
}
