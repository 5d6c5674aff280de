/*
 * Shop contract: the tabs the shop can open on, a three-option mode enum, events for opening and
 * closing, processing of a single item, and restoring purchased items.
 */
using GALDETRO.Core.GameData;
using System;
namespace GALDETRO.Core
{
    public enum ShopTab
    {
        Tower,
        Weapon,
        Gem,
        Bundle,
        Map,
        UltimateUpgrade,
    }

    public enum PlayerFinanceServiceShopOption
    {
        Silent,
        Automatically,
        AskFirst
    }

    public interface IShop
    {
        event Action ShopOpened;
        event Action ShopClosed;
        void ShowShop(ShopTab tab);
        void ProcessItem(ShopItem item, bool notConfirm);
        void RestorePurchasedItems();
    }
}
