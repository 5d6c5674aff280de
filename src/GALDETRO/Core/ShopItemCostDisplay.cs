/*
 * On Awake, writes the cost value of the ShopItem on this object or a parent into this object's
 * Text using costFormat. If either component is missing, it does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

namespace GALDETRO.Core
{
    /// <summary>
    /// Item cost display.
    /// </summary>
    public class ShopItemCostDisplay : MonoBehaviour
    {
        [SerializeField]
        private string costFormat = "{0}";

        public void Awake()
        {
            var text = GetComponent<Text>();
            var shopItem = GetComponentInParent<GameData.ShopItem>();

            // Couldn't find one of the required components
            if (text == null || shopItem == null)
            {
                return;
            }

            // The text is written once, so later cost changes are not shown.
            text.text = string.Format(costFormat, shopItem.Cost.Value);
        }
    }
}
