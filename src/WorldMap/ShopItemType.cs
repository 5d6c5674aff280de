/// <summary>
/// What a purchase unlocks: the removal of ads, or a tower.
/// </summary>
public enum ShopItemType
{
    RemoveAd,
    Tower
}
