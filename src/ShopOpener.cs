/*
 * Opens the application's shop on the tab chosen in the inspector, for use from UI events.
 */
using GALDETRO.Core.Architecture;
using GALDETRO.Core;
using UnityEngine;

public class ShopOpener : MonoBehaviour
{
    [SerializeField]
    private ShopTab tab;

    public void OpenShop()
    {
        MonoBehaviourSingleton<ApplicationEntry>.Instance.Service.Shop.ShowShop(tab);
    }
}
