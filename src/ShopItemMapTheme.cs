/*
 * Sells a map theme whose ownership comes from its lock status in UserData.
 * ProcessThisItemWithCondition starts a purchase only when the theme with the previous id is
 * unlocked, and otherwise shows an "Access Denied" popup.
 */
using Middle;
using GALDETRO.Core;
using GALDETRO.Core.Architecture;
using GALDETRO.Core.GameData;
using UnityEngine;

public class ShopItemMapTheme : ShopItem
{
    [SerializeField, Header("ShopItemTower")]
    private int mapThemeId;

    public override void AddValue()
    {
        UserData.Instance.SetMapThemeLockStatus(mapThemeId);
        SetContent();
    }

    public override bool IsItemPurchased()
    {
        return UserData.Instance.GetMapThemeLockStatus(mapThemeId);
    }

    public void RefreshMapTheme()
    {
        // The shop also opens in the title, which has no map view to refresh (the singleton would make an empty one).
        WorldMap.UIRootController mapView = FindObjectOfType<WorldMap.UIRootController>();
        if (mapView != null)
        {
            mapView.RefreshMapTheme();
        }
    }

    /// <summary>
    /// Buying in order is enforced only here; calling ProcessThisItem directly skips the check.
    /// </summary>
    public void ProcessThisItemWithCondition()
    {
        // For example, theme 3 can only be bought once theme 2 is unlocked.
        if (UserData.Instance.GetMapThemeLockStatus(mapThemeId-1))
        {
            ProcessThisItem();
        }
        else
        {
            // Warning
            MonoBehaviourSingleton<ApplicationEntry>.Instance.Service.MessagePopup.ShowMessage("Access Denied", "You need to unlock previous missions first", "OK");
            Debug.Log("khong the mua map" +mapThemeId + " do map "+(mapThemeId-1) + " chua mo khoa");
        }
    }
}
