/*
 * An item of the player's inventory. Nothing reads its members yet.
 */
namespace Persistent.Inventory
{
    public class Item
    {
    }
}
