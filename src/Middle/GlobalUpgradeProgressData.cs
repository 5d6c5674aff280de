/*
 * What the player has done with the global upgrades: the stars spent on them and each tier's
 * bought levels. Setting StarsSpent raises OnStarsSpentChanged, so star counters redraw.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Middle
{
    [Serializable]
    public class GlobalUpgradeProgressData
    {
        public static event Action OnStarsSpentChanged;

        [SerializeField]
        private int starsSpent;

        [SerializeField]
        private List<TierUpgradeStatus> tiers = new List<TierUpgradeStatus>();

        public int StarsSpent
        {
            get { return starsSpent; }
            set
            {
                starsSpent = value;
                if (OnStarsSpentChanged != null)
                {
                    OnStarsSpentChanged();
                }
            }
        }

        public List<TierUpgradeStatus> Tiers
        {
            get { return tiers; }
        }
    }
}
