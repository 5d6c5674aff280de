// Stand-in for the in-app purchase service (the store): nothing is paid, so a purchase fails, restore finds no items and prices stay the defaults.
using GALDETRO.Core.PlatformSpecific;
using UnityEngine;

namespace Platform
{
    public class InappPurchaseService : IInappPurchase
    {
        public void Purchase(string itemId, bool consumeAfterPurchased, object itemObject, InappPurchaseResultHandler resultCallback)
        {
            Debug.Log("[InappPurchase] purchase of " + itemId + " failed: not paid");
            resultCallback(false, itemId, itemObject);
        }

        public void Restore(InappRestoreHandler restoreCallback)
        {
            Debug.Log("[InappPurchase] restore: no items");
            restoreCallback(new string[0]);
        }

        public InappCost GetLatestAvaibleCost(string itemId, InappCost defaultCost)
        {
            return defaultCost;
        }
    }
}
