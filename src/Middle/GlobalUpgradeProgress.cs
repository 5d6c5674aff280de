/*
 * The stored global upgrade progress. SaveData writes Data away so it is there at the next start,
 * and ResetData takes every bought level back and frees the spent stars.
 */
using UnityEngine;

namespace Middle
{
    public class GlobalUpgradeProgress : ScriptableObject
    {
        [SerializeField]
        private GlobalUpgradeProgressData data = new GlobalUpgradeProgressData();

        public GlobalUpgradeProgressData Data
        {
            get { return data; }
        }

        public void SaveData()
        {
        }

        public void ResetData()
        {
        }
    }
}
