/*
 * The stored global upgrade progress of the save slot in use: Data is read from PlayerPrefs when
 * first asked for in a slot, with one status per tier of the upgrade table. SaveData writes Data
 * away so it is there at the next start, and ResetData takes every bought level back and frees the
 * spent stars.
 */
using UnityEngine;

namespace Middle
{
    public class GlobalUpgradeProgress : ScriptableObject
    {
        private const string KeyPrefix = "GlobalUpgradeProgress_";

        [SerializeField]
        private GlobalUpgradeProgressData data = new GlobalUpgradeProgressData();

        private int slotId = -1;

        private string Key
        {
            get { return KeyPrefix + slotId; }
        }

        public GlobalUpgradeProgressData Data
        {
            get
            {
                if (slotId != UserData.Instance.SlotIdSelecting)
                {
                    slotId = UserData.Instance.SlotIdSelecting;
                    data = new GlobalUpgradeProgressData();
                    JsonUtility.FromJsonOverwrite(PlayerPrefs.GetString(Key, ""), data);
                    AddMissingTiers();
                }
                return data;
            }
        }

        public void SaveData()
        {
            PlayerPrefs.SetString(Key, JsonUtility.ToJson(Data));
            PlayerPrefs.Save();
        }

        public void ResetData()
        {
            Data.Tiers.Clear();
            AddMissingTiers();
            data.StarsSpent = 0;
        }

        private void AddMissingTiers()
        {
            while (data.Tiers.Count < GlobalUpgradeParameter.Instance.GetNumberOfTier())
            {
                data.Tiers.Add(new TierUpgradeStatus());
            }
        }
    }
}
