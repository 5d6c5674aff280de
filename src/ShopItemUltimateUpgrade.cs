/*
 * Sells the upgrade for one tower. WriteDataUnlockUlti2 records the purchase, ReadDataUnlockUlti2
 * reports ownership, and SetContent then refreshes the view.
 */
using Data;
using GALDETRO.Core.GameData;
using UnityEngine;

public class ShopItemUltimateUpgrade : ShopItem
{
    [SerializeField]
    private int towerId;

    public override void AddValue()
    {
        ReadWriteData.Instance.WriteDataUnlockUlti2(towerId);
        SetContent();
    }

    public override bool IsItemPurchased()
    {
        return ReadWriteData.Instance.ReadDataUnlockUlti2(towerId);
    }
}
