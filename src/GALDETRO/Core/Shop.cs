/*
 * Runs the shop screen and its purchases. ShowShop unlocks the UI, raises ShopOpened, activates
 * the shop and selects a tab. ProcessItem buys at once or asks for confirmation first.
 * StartBuyItem then pays either with game currency right away or with cash through the platform,
 * keeping the UI locked until the callback, and OnFinishBuyItem grants the item on success.
 * RestorePurchasedItems locks the UI, gets restored IDs from the platform and grants each matching
 * item under shopObject that is not yet owned.
 */
using System;
using System.Collections.Generic;
using GALDETRO.Core.Architecture;
using GALDETRO.Core.GameData;
using GALDETRO.Core.PlatformSpecific;
using UnityEngine;
using UnityEngine.UI;

namespace GALDETRO.Core
{
    /// <summary>
    /// Implementation for IShop interface
    /// </summary>
    public class Shop : MonoBehaviour, IShop
    {
        [SerializeField]
        private GameObject shopObject;

        [SerializeField, Header("Tab Toggles")]
        private ToggleGroup toggleGroup;

        [SerializeField]
        private Toggle toggleTowerTab;

        [SerializeField]
        private Toggle toggleWeaponTab;

        [SerializeField]
        private Toggle toggleGemTab;

        [SerializeField]
        private Toggle toggleBundleTab;
        [SerializeField]
        private Toggle toggleMapTab;

        [SerializeField]
        private Toggle toggleUltimateUpgradeTab;

        [SerializeField, Header("Get value popup")]
        private GameObject getItemValuePopupObject;

        [SerializeField]
        private Image getItemValuePopupValueIcon;

        /// <summary>
        /// Shown while a cash payment or a restore waits for the platform, and hidden again by
        /// ShowShop and by those callbacks.
        /// </summary>
        [SerializeField]
        private GameObject uiLockerObject;

        /// <summary>
        /// Refilled on each restore with every ShopItem under shopObject.
        /// </summary>
        List<ShopItem> allShopItems = new List<ShopItem>();

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="GALDETRO.Core.Shop"/> get item flag.
        /// </summary>
        /// <value><c>true</c> if get item flag; otherwise, <c>false</c>.</value>
        private bool getItemFlag;

        public event Action ShopClosed;

        public event Action ShopOpened;


        #region IShop
        public void ShowShop(ShopTab tab)
        {
            // Unlocking first clears any locker left active by an earlier session.
            UnlockUi();
            if (ShopOpened != null)
            {
                ShopOpened.Invoke();
            }
            shopObject.SetActive(true);
            SetTab(tab);
        }

        /// <summary>
        /// ShopItem.ProcessThisItem passes its cost's IsUSD as notConfirm. Cash items therefore go
        /// straight to payment, while game-currency items first show a Yes/No popup.
        /// </summary>
        public void ProcessItem(ShopItem item, bool notConfirm)
        {
            string description = string.Format("Do you want to buy this item?", item.Cost.GetFormalName());
            if (notConfirm)
            {
                StartBuyItem(item, OnFinishBuyItem);
            }
            else
            {
                // Only a Yes answer starts the purchase; a No answer does nothing.
                Action<bool> onComplete = (yes) =>
                {
                    if (yes)
                    {
                        StartBuyItem(item, OnFinishBuyItem);
                    }
                };

                MonoBehaviourSingleton<ApplicationEntry>.Instance.Service.MessagePopup.ShowMessage("Purchase confirmation", description, "Yes", "No", true, onComplete);
            }
        }

        public void RestorePurchasedItems()
        {
            LockUi();
            PlatformSpecificServicesProvider.Services.InappPurchase.Restore(OnRestoredPurchasedItems);
        }
        #endregion

        #region Lock Ui
        void LockUi()
        {
            uiLockerObject.SetActive(true);
        }

        void UnlockUi()
        {
            uiLockerObject.SetActive(false);
        }
        #endregion


        #region ProcessItem
        delegate void FinishBuyItemHandler(bool success, ShopItem item);

        void StartBuyItem(ShopItem item, FinishBuyItemHandler finishBuyItemHandler)
        {
            if (!item.Cost.IsUSD)
            {
                // The float cost is truncated to int, so 99.9 is charged as 99. The handler runs
                // immediately with the returned result.
                bool success = MonoBehaviourSingleton<ApplicationEntry>.Instance.Service.PlayerFinance.PayGameCost((int)item.Cost.Value, PlayerFinanceServiceShopOption.AskFirst);
                finishBuyItemHandler(success, item);
            }
            else
            {
                LockUi();
                // The item travels through the platform call as an object and is cast back to
                // ShopItem in the callback.
                MonoBehaviourSingleton<ApplicationEntry>.Instance.Service.PlayerFinance.PayCash(item.ItemId.Id, item.ConsumeAfterPurchased, item, (bool success, string itemId, object itemObject) =>
                {
                    // The UI is unlocked before the handler runs, so it is freed whether the
                    // payment succeeded or failed.
                    UnlockUi();
                    finishBuyItemHandler(success, itemObject as ShopItem);
                });
            }
        }

        void OnFinishBuyItem(bool success, ShopItem item)
        {
            // A failed payment grants nothing.
            if (success)
            {
                item.AddValue();
            }
        }
        #endregion

        #region RestorePurchasedItems
        void OnRestoredPurchasedItems(string[] itemIds)
        {
            List<string> restoredItemsIdList = new List<string>(itemIds);

            // Get all shop items
            GetAllShopItems();
            int itemsAdded = 0;
            foreach (var item in allShopItems)
            {
                // Already owned items are skipped, so the count covers only new grants. For
                // example, three restored IDs matching three items, one of them already owned,
                // reports "Restored 2 items".
                if (restoredItemsIdList.Contains(item.ItemId.Id) && !item.IsItemPurchased())
                {
                    item.AddValue();
                    itemsAdded++;
                }
            }

            UnlockUi();

            string description = string.Format("Restored {0} items", itemsAdded);
            MonoBehaviourSingleton<ApplicationEntry>.Instance.Service.MessagePopup.ShowMessage("Restore in-app purchase", description, "OK");
        }
        #endregion

        /// <summary>
        /// Sets the tab.
        /// </summary>
        /// <param name="tab">Tab.</param>
        private void SetTab(ShopTab tab)
        {
            // Switch-off is allowed briefly so every toggle can be cleared. It is then disallowed
            // again so the group keeps the requested tab on.
            toggleGroup.allowSwitchOff = true;
            toggleGroup.SetAllTogglesOff();
            switch (tab)
            {
                case ShopTab.Tower:
                    toggleTowerTab.isOn = true;
                    break;
                case ShopTab.Weapon:
                    toggleWeaponTab.isOn = true;
                    break;
                case ShopTab.Gem:
                    toggleGemTab.isOn = true;
                    break;
				case ShopTab.Bundle:
                    toggleBundleTab.isOn = true;
                    break;
                case ShopTab.Map:
                    toggleMapTab.isOn = true;
                    break;
                case ShopTab.UltimateUpgrade:
                    toggleUltimateUpgradeTab.isOn = true;
                    break;
                default:
                    // An unknown tab throws after all toggles have already been switched off.
                    throw new System.ArgumentOutOfRangeException("tab");
            }
            toggleGroup.allowSwitchOff = false;
        }

        /// <summary>
        /// Closes the shop.
        /// </summary>
        public void CloseShop()
        {
            // The shop is hidden before listeners of ShopClosed run.
            shopObject.SetActive(false);
            if (ShopClosed != null)
            {
                ShopClosed.Invoke();
            }
        }

        /// <summary>
        /// Gets all shop items in scene.
        /// </summary>
        void GetAllShopItems()
        {
            // Passing true includes inactive items, so tabs that are not shown are searched as
            // well.
            shopObject.GetComponentsInChildren<ShopItem>(true, allShopItems);
        }

        [Obsolete]
        public void GetShowingItemValue()
        {
            getItemFlag = true;
        }
    }
}
