/*
 * The tint an enemy shows when a hit lands (EnemyModel.PlayDamageFX picks a colour and brightness
 * per value); None shows nothing.
 */
namespace Gameplay
{
    public enum DamageFXType
    {
        None,
        Burning,
        Ice,
        FireRed,
        FireBlue,
        Brightness,
        Toxic,
        ElectricBlack,
        Glue
    }
}
