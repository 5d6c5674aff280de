/*
 * In-app purchase contract. The result callback's signature carries a success flag, the item id
 * and an item object, so a caller can match each result to its Purchase request. Restore reports
 * item ids, and cost lookup takes a fallback.
 */
namespace GALDETRO.Core.PlatformSpecific
{
    public delegate void InappPurchaseResultHandler(bool success, string itemId, object itemObject);
    public delegate void InappRestoreHandler(string[] itemIds);

    public interface IInappPurchase
    {
        void Purchase(string itemId, bool consumeAfterPurchased, object itemObject, InappPurchaseResultHandler resultCallback);
        void Restore(InappRestoreHandler restoreCallback);
        InappCost GetLatestAvaibleCost(string itemId, InappCost defaultCost);

    }
}
