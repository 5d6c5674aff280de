/*
 * Shows a shop item's latest platform price in a Text. Each Refresh looks the price up again and
 * uses the item's own currency and value as the fallback cost.
 */
using GALDETRO.Core.GameData;
using GALDETRO.Core.PlatformSpecific;
using UnityEngine;

public class CurrencyItemSetter : MonoBehaviour
{
    [SerializeField]
    private UnityEngine.UI.Text textValue;

    [SerializeField]
    private ShopItem shopItem;

    private string itemID_Android;
    private float defaultItemValue;
    [SerializeField]
    private string defaultCurrency;

    private InappCost cost;

    [SerializeField]
    private string displayFormat = "<b>{0}</b> {1}";

    private void Init()
    {
        itemID_Android = shopItem.ItemId.Id;
        defaultItemValue = shopItem.Cost.Value;
        cost = PlatformSpecificServicesProvider.Services.InappPurchase.GetLatestAvaibleCost(itemID_Android, new InappCost(defaultCurrency, defaultItemValue));
    }
    public void Refresh()
    {
        Init();
        // Values above 1000 are shown in thousands with a "k" suffix. For example, 2500 becomes
        // 2.5k, while exactly 1000 stays 1000.
        string displayCost = cost.Value > 1000 ? (cost.Value / 1000).ToString()  + "k": cost.Value.ToString();
        // The currency fills {0} and the price fills {1}, so the default format bolds the
        // currency.
        textValue.text = string.Format(displayFormat, cost.Currency, displayCost);
    }
}
