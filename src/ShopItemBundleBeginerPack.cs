/*
 * One-time bundle. AddValue adds 5000 diamonds, calls WriteDataUnlockUlti2 for indices 0 to 3 and
 * unlocks tower 4, then marks ownership in PlayerPrefs.
 */
using Data;
using Middle;

public class ShopItemBundleBeginerPack : GALDETRO.Core.GameData.ShopItem
{
    const string PurchasedKey = "ShopItemBundleBeginerPack_PurchasedKey";

    public override void AddValue()
    {
        Config.Instance.NumberDiamond += 5000;
        ReadWriteData.Instance.WriteDataUnlockUlti2(0);
        ReadWriteData.Instance.WriteDataUnlockUlti2(1);
        ReadWriteData.Instance.WriteDataUnlockUlti2(2);
        ReadWriteData.Instance.WriteDataUnlockUlti2(3);
        UserData.Instance.SetTowerLockStatus(4, true);
        // IsItemPurchased reads this flag, so it is written before SetContent switches to the
        // purchased view.
        UnityEngine.PlayerPrefs.SetInt(PurchasedKey, 1);
        SetContent();
    }

    public override bool IsItemPurchased()
    {
        return UnityEngine.PlayerPrefs.GetInt(PurchasedKey, 0) == 1;
    }
}
