/*
 * One-time bundle. AddValue adds 10000 diamonds and unlocks towers 5, 7 and 9, calling
 * WriteDataUnlockUlti2 for each one, then sets the PlayerPrefs flag that IsItemPurchased checks.
 */
using Data;
using Middle;

public class ShopItemBundleExpertPack : GALDETRO.Core.GameData.ShopItem
{
    const string PurchasedKey = "ShopItemBundleExpertPack_PurchasedKey";

    public override void AddValue()
    {
        Config.Instance.NumberDiamond += 10000;
        UserData.Instance.SetTowerLockStatus(5, true);
        ReadWriteData.Instance.WriteDataUnlockUlti2(5);
        UserData.Instance.SetTowerLockStatus(7, true);
        ReadWriteData.Instance.WriteDataUnlockUlti2(7);
        UserData.Instance.SetTowerLockStatus(9, true);
        ReadWriteData.Instance.WriteDataUnlockUlti2(9);
        UnityEngine.PlayerPrefs.SetInt(PurchasedKey, 1);
        // Runs after the flag is set, so the purchased view is chosen.
        SetContent();
    }

    public override bool IsItemPurchased()
    {
        return UnityEngine.PlayerPrefs.GetInt(PurchasedKey, 0) == 1;
    }
}
