/*
 * Bullets that are not a tower level's own bullet and that SpawnBullet pools by this key.
 */
namespace Gameplay
{
    public enum ExtendBulletType
    {
        FreezeArrow
    }
}
