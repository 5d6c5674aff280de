/*
 * Lets a UI event ask the application's shop service to restore earlier in-app purchases.
 */
using GALDETRO.Core.Architecture;
using UnityEngine;

public class ButtonRestoreInappPurchase : MonoBehaviour
{
    public void Restore()
    {
        MonoBehaviourSingleton<GALDETRO.Core.ApplicationEntry>.Instance.Service.Shop.RestorePurchasedItems();
    }
}
