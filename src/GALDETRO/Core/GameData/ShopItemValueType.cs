/*
 * The five kinds a shop item value can be tagged with: finance, character, pet, cape and weapon.
 */
namespace GALDETRO.Core.GameData
{
    public enum ShopItemValueType
    {
        Finance,
        Character,
        Pet,
        Cape,
        Weapon,
    }
}
