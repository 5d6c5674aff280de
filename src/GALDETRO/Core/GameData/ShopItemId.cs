using System;
using UnityEngine;

namespace GALDETRO.Core.GameData
{
    /// <summary>
    /// The shopItem Id which is used to specify what item should the purchase service try to purchase
    /// after proceeding the IAP or confirming the purchase using regular money.
    /// </summary>
    [Serializable]
    public class ShopItemId
    {
        [SerializeField]
        private string androidId = string.Empty;

        [SerializeField]
        private string iosId = string.Empty;

        /// <summary>
        /// Gets the shopItem Id.
        /// </summary>
        /// <value>The shopItem Id.</value>
        public string Id { get { return androidId; } }
    }
}
