/*
 * Keeps the ShopItem passed to SetContent, together with inspector references to the name,
 * description, icon and cost texts and images. It also holds one currency sprite for each of gear,
 * diamond and USD.
 */
using GALDETRO.Core.GameData;
using UnityEngine;
using UnityEngine.UI;

namespace GALDETRO.Core
{
    /// <summary>
    /// Textual shop item displayer.
    /// </summary>
    public class ShopItemDisplayer : MonoBehaviour
    {
        [SerializeField]
        private Text textName;

        [SerializeField]
        private Text textDescription;

        [SerializeField]
        private Image imageIcon;

        [SerializeField]
        private Text textCost;

        [SerializeField]
        private Image imageCurrency;

        [SerializeField, Header("Currency sprites")]
        private Sprite gearCurrencySprite;

        [SerializeField]
        private Sprite diamondCurrencySprite;

        [SerializeField]
        private Sprite USDCurrencySprite;

        private ShopItem shopItem;

        /// <summary>
        /// Sets the shopItem content.
        /// </summary>
        /// <param name="shopItem">Shop item.</param>
        public void SetContent(ShopItem shopItem)
        {
            // Replaces any earlier item. ShopItemsListDisplayer calls this once for each entry in
            // its list.
            this.shopItem = shopItem;
        }

        #region Callback
        public void ProcessItem()
        {
        }
        #endregion
    }
}
