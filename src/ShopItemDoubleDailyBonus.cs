/*
 * On purchase, sets and saves the daily bonus ShouldDoubleValue flag. The same flag reports
 * ownership, so the item can be bought only once.
 */
using GALDETRO.Core.GameData;
using GALDETRO.Core.PlayerData;
using UnityEngine;
using UnityEngine.UI;

public class ShopItemDoubleDailyBonus : ShopItem
{
    public override void AddValue()
    {
        PlayerDataManager.Instance.DailyBonusProgress.Data.ShouldDoubleValue = true;
        PlayerDataManager.Instance.DailyBonusProgress.SaveData();
        SetContent();
    }

    public override bool IsItemPurchased()
    {
        return PlayerDataManager.Instance.DailyBonusProgress.Data.ShouldDoubleValue;
    }
}
