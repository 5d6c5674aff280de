/*
 * The special weapons, numbered as GameData.WeaponId stores them.
 */
namespace Gameplay
{
    public enum SpecialWeaponType
    {
        AtomicBomb = 0,
        LandMine = 1,
        GravityField = 2,
        NeutralizingDevice = 3
    }
}
