/*
 * Refreshes every listed CurrencyItemSetter in list order, so each looks up its latest platform
 * price and rewrites its text.
 */
using GALDETRO;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using GALDETRO.Core.PlatformSpecific;
using GALDETRO.Core.GameData;

public class PriceSynchronizer : MonoBehaviour
{
    [SerializeField]
    List<CurrencyItemSetter> listItem = new List<CurrencyItemSetter>();    
    public void RefreshPriceAllItem()
    {
        for (int i = 0; i < listItem.Count; i++)
        {
            listItem[i].Refresh();
        }
    }
}
