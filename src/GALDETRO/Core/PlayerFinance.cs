/*
 * Takes the player's payments: PayGameCost pays an amount of gems and tells whether it was paid;
 * PayCash buys an item with real money and reports the result to the callback with the same item
 * object. Payments are not written yet: nothing is paid.
 */
using GALDETRO.Core.PlatformSpecific;

namespace GALDETRO.Core
{
    public class PlayerFinance
    {
        public bool PayGameCost(int amount, PlayerFinanceServiceShopOption option)
        {
            return false;
        }

        public void PayCash(string itemId, bool consumeAfterPurchased, object itemObject, InappPurchaseResultHandler resultCallback)
        {
        }
    }
}
