using System;
using UnityEngine;

namespace GALDETRO.Core.GameData
{
    /// <summary>
    /// The Shop Item value. This value will be added to the player account after
    /// after the purchase progress is done.
    /// </summary>
    [Serializable]
    public class ShopItemValue
    {
        [SerializeField]
        private string name;

        [SerializeField]
        private Sprite icon;

        [SerializeField]
        private ShopItemValueType type;

        [SerializeField]
        private GameCost finance;

        [SerializeField]
        private int objectsId = -1;

        /// <summary>
        /// Gets the type of the shop item value.
        /// </summary>
        /// <value>The type.</value>
        public ShopItemValueType Type { get { return type; } }

        /// <summary>
        /// Gets the finance value. Only applied when the value type is Gold/ Gem.
        /// </summary>
        /// <value>The value.</value>
        public GameCost FinanceValue { get { return finance; } }

        /// <summary>
        /// Gets the possession objects identifier. Only applied when the value type is Weapon / Map.
        /// </summary>
        /// <value>The possession objects identifier.</value>
        public int PossessionObjectsId { get { return objectsId; } }

        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name { get { return name; } }

        /// <summary>
        /// Gets the icon.
        /// </summary>
        /// <value>The icon.</value>
        public Sprite Icon { get { return icon; } }
    }
}
