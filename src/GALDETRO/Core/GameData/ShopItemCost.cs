using System;
using UnityEngine;

namespace GALDETRO.Core.GameData
{
    /// <summary>
    /// Shop item cost
    /// </summary>
    [Serializable]
    public class ShopItemCost
    {
        [SerializeField]
        private float value;

        [SerializeField]
        private bool isUSD;

        /// <summary>
        /// Gets the value.
        /// </summary>
        /// <value>The value.</value>
        public float Value { get { return value; } }

        /// <summary>
        /// Gets a value indicating whether this <see cref="GALDETRO.Core.GameData.ShopItemCost"/> is USD.
        /// </summary>
        /// <value><c>true</c> if is USD; otherwise, <c>false</c>.</value>
        public bool IsUSD { get { return isUSD; } }

        #region ShopItemCost
        public string GetFormalName()
        {
            if (IsUSD)
            {
                return string.Format("${0}", value);
            }
            return string.Format("{0} Gem", value);
        }
        #endregion
    }
}
