/*
 * Fills a list UI from a ShopItemsList asset. The template ShopItemDisplayer in the scene shows
 * the first item, and a clone of the template is made for each further item, all placed under the
 * template's parent.
 */
using GALDETRO.Core.GameData;
using GALDETRO.Core.Architecture.UI;
using UnityEngine;

namespace GALDETRO.Core
{
    /// <summary>
    /// Pure textual shop items displayer.
    /// </summary>
    public class ShopItemsListDisplayer : ContentSetter
    {
        [SerializeField]
        private ShopItemsList shopItemsList;

        [SerializeField]
        private ShopItemDisplayer shopItemDisplayer;

        protected override void SetContent()
        {
            // Items returns a new array copied from the asset's list on each call.
            var allShopItems = shopItemsList.Items;
            for (int i = 0; i < allShopItems.Length; i++)
            {
                // Get shop item displayer
                ShopItemDisplayer displayer = i == 0 ? shopItemDisplayer : GameObject.Instantiate(shopItemDisplayer);

                // Setup the displayer
                displayer.transform.SetParent(shopItemDisplayer.transform.parent, false);
                // Moving each displayer to the end keeps the list order. For three items the
                // parent ends with the template, then clone one, then clone two.
                displayer.transform.SetAsLastSibling();
                
                // Set its content
                displayer.SetContent(allShopItems[i]);
            }
        }
    }
}
