using GALDETRO.Core.Architecture;
using GALDETRO.Core.Architecture.UI;
using GALDETRO.Core.PlatformSpecific;
using UnityEngine;

namespace GALDETRO.Core.GameData
{
    /// <summary>
    /// Shop items definition
    /// </summary>
    public abstract class ShopItem : MonoBehaviour, IUIRefresher
    {
        [SerializeField]
        private string itemName;

        [SerializeField, Multiline]
        private string description;

        [SerializeField]
        private Sprite icon;

        [SerializeField]
        private ShopItemId itemId;

        [SerializeField]
        private bool consumeAfterPurchased;
        [SerializeField]
        private ShopItemCost cost;

        [SerializeField, Header("Content setter")]
        private OrderedEventDispatcher onSetContentPurchased;

        [SerializeField]
        private OrderedEventDispatcher onSetContentNotPurchased;

        /// <summary>
        /// Gets the item name.
        /// </summary>
        /// <value>The item name.</value>
        public string ItemName { get { return itemName; } }

        /// <summary>
        /// Gets the description.
        /// </summary>
        /// <value>The description.</value>
        public string Description { get { return description; } }

        /// <summary>
        /// Gets the icon.
        /// </summary>
        /// <value>The icon.</value>
        public Sprite Icon { get { return icon; } }

        /// <summary>
        /// Gets the item Id.
        /// </summary>
        /// <value>The item Id.</value>
        public ShopItemId ItemId { get { return itemId; } }

        /// <summary>
        /// Gets the cost.
        /// </summary>
        /// <value>The cost.</value>
        public ShopItemCost Cost { get { return cost; } }

        /// <summary>
        /// Gets a value indicating whether this
        /// <see cref="GALDETRO.Core.GameData.ShopItem"/> consume after purchased.
        /// </summary>
        /// <value><c>true</c> if consume after purchased; otherwise, <c>false</c>.</value>
        public bool ConsumeAfterPurchased { get { return consumeAfterPurchased; } }

        #region MonoBehaviour methods
        public void OnEnable()
        {
            SetContent();
        }
        #endregion

        #region ShopItem
        protected void SetContent()
        {
            if (IsItemPurchased())
            {
                onSetContentPurchased.Dispatch();
            }
            else
            {
                onSetContentNotPurchased.Dispatch();
            }
        }

        /// <summary>
        /// Checks if this item has been purchased before
        /// </summary>
        /// <returns><c>true</c>, if item purchased was ised, <c>false</c> otherwise.</returns>
        public abstract bool IsItemPurchased();

        /// <summary>
        /// Processes this purchase.
        /// </summary>
        public void ProcessThisItem()
        {
            // Check if this item has been purchaced before.
            if (!IsItemPurchased())
            {
                // Start processing the item
                MonoBehaviourSingleton<ApplicationEntry>.Instance.Service.Shop.ProcessItem(this, cost.IsUSD);
            }
        }

        /// <summary>
        /// Adds the value to the player account
        /// </summary>
        public abstract void AddValue();
        #endregion

        #region IUIRefresher
        public void Refresh()
        {
            SetContent();
        }
        #endregion
    }
}
