/*
 * Consumable gem pack. Each purchase adds amount to the diamond count, and because IsItemPurchased
 * always returns false, the pack stays buyable.
 */
using Middle;
using UnityEngine;
using UnityEngine.UI;

public class ShopItemGem : GALDETRO.Core.GameData.ShopItem
{
    [SerializeField]
    private int amount;

    [SerializeField, Header("UI")]
    private Text amountText;

    [SerializeField]
    private string amountTextFormat = "x{0}";

    public void Awake()
    {
        // With the default format, an amount of 100 shows as x100.
        amountText.text = string.Format(amountTextFormat, amount);
    }

    public override void AddValue()
    {
        Config.Instance.NumberDiamond += amount;
    }

    public override bool IsItemPurchased()
    {
        return false;
    }
}
