/// <summary>
/// Bundle whose purchase only sets a PlayerPrefs flag. IsItemPurchased reads that flag, and
/// SetContent then shows the purchased view.
/// </summary>
public class ShopItemBundleBlockAds : GALDETRO.Core.GameData.ShopItem
{
    private const string PurchasedKey = "ShopItemBundleBlockAds_PurchasedKey";

    public override void AddValue()
    {
        UnityEngine.PlayerPrefs.SetInt(PurchasedKey, 1);
        SetContent();
    }

    public override bool IsItemPurchased()
    {
        return UnityEngine.PlayerPrefs.GetInt(PurchasedKey, 0) == 1;
    }
}
