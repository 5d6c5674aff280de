/*
 * The land mine special weapon: dragged onto the road, it lays a mine (one of the charged ones) that
 * blows up under passing enemies.
 */
namespace Gameplay
{
    public class LandMineController : DraggedWeaponController
    {
        protected override SpecialWeaponType Type { get { return SpecialWeaponType.LandMine; } }

        protected override void Use()
        {
            WeaponChooseController chooser = SingletonMonoBehaviour<WeaponChooseController>.Instance;
            chooser.OnUsedLandMine();
            chooser.CancelSelect();
            SingletonMonoBehaviour<SpawnMine>.Instance.Spawn(transform.position);
            Hide();
        }
    }
}
