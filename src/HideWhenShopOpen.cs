/*
 * Hides its object while the shop is open. On ShopOpened, an active object subscribes to
 * ShopClosed and deactivates itself, and ShopClosed reactivates it and unsubscribes again.
 */
using GALDETRO.Core;
using GALDETRO.Core.Architecture;
using UnityEngine;

public class HideWhenShopOpen : MonoBehaviour
{
    IShop shop;

    public void Awake()
    {
        shop = MonoBehaviourSingleton<ApplicationEntry>.Instance.Service.Shop;
        shop.ShopOpened += Shop_ShopOpened;
    }

    void Shop_ShopOpened()
    {
        if (gameObject.activeSelf)
        {
            // Subscribing only while visible means that objects already hidden stay hidden after
            // the shop closes.
            shop.ShopClosed += Shop_ShopClosed;
            gameObject.SetActive(false);
        }
    }

    public void OnDestroy()
    {
        if (shop != null)
        {
            shop.ShopOpened -= Shop_ShopOpened;
            shop.ShopClosed -= Shop_ShopClosed;
        }
    }

    void Shop_ShopClosed()
    {
        shop.ShopClosed -= Shop_ShopClosed;
        gameObject.SetActive(true);
    }
}
