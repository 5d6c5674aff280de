/*
 * The bonuses of the global upgrades that the player has chosen, one value per GlobalUpgradeItem:
 * each chosen option gives its value at the level bought. An item that no chosen option gives is 0.
 * The values are read from the progress of the save slot in use, again when the slot changes.
 */
using System.Collections.Generic;

namespace Parameter
{
    public class GlobalBuff : Singleton<GlobalBuff>
    {
        private readonly Dictionary<GlobalUpgradeItem, float> values = new Dictionary<GlobalUpgradeItem, float>();

        private int slotId = -1;

        public float GetValue(GlobalUpgradeItem item)
        {
            if (slotId != Middle.UserData.Instance.SlotIdSelecting)
            {
                RefreshBuff();
            }
            float value;
            return values.TryGetValue(item, out value) ? value : 0f;
        }

        /// <summary>Reads the chosen upgrade options again after the player changes them.</summary>
        public void RefreshBuff()
        {
            slotId = Middle.UserData.Instance.SlotIdSelecting;
            values.Clear();
            List<TierUpgradeStatus> tiers = UserDataScriptableObject.Instance.GlobalUpgradeProgress.Data.Tiers;
            for (int tier = 0; tier < tiers.Count; tier++)
            {
                for (int option = 1; option <= 2; option++)
                {
                    int level = tiers[tier].GetLevel(option);
                    if (level > 0)
                    {
                        TierOptionParameter parameter = GlobalUpgradeParameter.Instance.GetTierOptionParameter(tier, option);
                        values[parameter.Item] = GetValue(parameter.Item) + parameter.Values[level - 1];
                    }
                }
            }
        }
    }
}
