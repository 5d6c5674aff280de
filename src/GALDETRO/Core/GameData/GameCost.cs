/*
 * A price in the game's own currency, as ShopItemValue holds it.
 */
using System;

namespace GALDETRO.Core.GameData
{
    [Serializable]
    public class GameCost
    {
    }
}
