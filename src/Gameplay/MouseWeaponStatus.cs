/*
 * Where the player is in using the special weapon: nothing, weapon picked, weapon being dragged
 * onto the map, or the pick cancelled.
 */
namespace Gameplay
{
    public enum MouseWeaponStatus
    {
        None,
        SelectedWeapon,
        MovingWeapon,
        CancelSelectWeapon
    }
}
