/*
 * Sells one tower. The purchase sets the tower's unlock status in UserData, which IsItemPurchased
 * reads back, and the view is then refreshed.
 */
using Middle;
using GALDETRO.Core.GameData;
using UnityEngine;

public class ShopItemTower : ShopItem
{
    [SerializeField, Header("ShopItemTower")]
    private int towerId;

    public override void AddValue()
    {
        UserData.Instance.SetTowerLockStatus(towerId, true);
        SetContent();
    }

    public override bool IsItemPurchased()
    {
        return UserData.Instance.GetTowerUnlockStatus(towerId);
    }
}
