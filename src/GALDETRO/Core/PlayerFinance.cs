/*
 * Takes the player's payments. PayGameCost pays an amount of gems when the player has them; when
 * not, the option says what follows: Silent does nothing more, Automatically opens the shop on its
 * gems tab, and AskFirst asks the player whether to open it. PayCash buys an item with real money
 * through the store and reports the result to the callback with the same item object.
 */
using GALDETRO.Core.PlatformSpecific;
using Middle;

namespace GALDETRO.Core
{
    public class PlayerFinance
    {
        private readonly IShop shop;
        private readonly MessagePopup messagePopup;

        public PlayerFinance(IShop shop, MessagePopup messagePopup)
        {
            this.shop = shop;
            this.messagePopup = messagePopup;
        }

        public bool PayGameCost(int amount, PlayerFinanceServiceShopOption option)
        {
            if (Config.Instance.NumberDiamond >= amount)
            {
                Config.Instance.NumberDiamond -= amount;
                return true;
            }

            switch (option)
            {
                case PlayerFinanceServiceShopOption.Automatically:
                    shop.ShowShop(ShopTab.Gem);
                    break;
                case PlayerFinanceServiceShopOption.AskFirst:
                    messagePopup.ShowMessage("Not enough gems", "You need more gems. Do you want to get some?", "Yes", "No", true, (yes) =>
                    {
                        if (yes)
                        {
                            shop.ShowShop(ShopTab.Gem);
                        }
                    });
                    break;
            }
            return false;
        }

        public void PayCash(string itemId, bool consumeAfterPurchased, object itemObject, InappPurchaseResultHandler resultCallback)
        {
            PlatformSpecificServicesProvider.Services.InappPurchase.Purchase(itemId, consumeAfterPurchased, itemObject, resultCallback);
        }
    }
}
