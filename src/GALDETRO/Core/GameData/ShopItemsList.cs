using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace GALDETRO.Core.GameData
{
    [CreateAssetMenu(fileName = "ShopItemsList", menuName = "GALDETRO/GameData/ShopItem list")]
    /// <summary>
    /// Holds a collection of shop items
    /// </summary>
    public class ShopItemsList : ScriptableObject
    {
        [SerializeField]
        private List<ShopItem> items = new List<ShopItem>();

        /// <summary>
        /// Gets the items.
        /// </summary>
        /// <value>The items.</value>
        public ShopItem[] Items { get { return items.ToArray(); } }
    }
}
