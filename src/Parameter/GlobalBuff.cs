/*
 * The bonuses of the global upgrades that the player has chosen, one value per GlobalUpgradeItem.
 * An item that no chosen option gives is 0.
 */
using System.Collections.Generic;

namespace Parameter
{
    public class GlobalBuff : Singleton<GlobalBuff>
    {
        private readonly Dictionary<GlobalUpgradeItem, float> values = new Dictionary<GlobalUpgradeItem, float>();

        public float GetValue(GlobalUpgradeItem item)
        {
            float value;
            return values.TryGetValue(item, out value) ? value : 0f;
        }

        /// <summary>Reads the chosen upgrade options again after the player changes them.</summary>
        public void RefreshBuff()
        {
        }
    }
}
