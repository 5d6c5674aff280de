/*
 * Sells one weapon. The purchase sets its lock status in UserData, which IsItemPurchased reads
 * back, before the view is refreshed.
 */
using Middle;
using GALDETRO.Core.GameData;
using UnityEngine;

public class ShopItemWeapon : ShopItem
{
    [SerializeField]
    private int weaponId;

    public override void AddValue()
    {
        UserData.Instance.SetWeaponLockStatus(weaponId);
        SetContent();
    }

    public override bool IsItemPurchased()
    {
        return UserData.Instance.GetWeaponLockStatus(weaponId);
    }
}
