/*
 * The land mine special weapon: dragged onto the road, it lays mines that blow up under passing
 * enemies.
 */
namespace Gameplay
{
    public class LandMineController : SpecialWeaponController
    {
        /// <summary>Shows the weapon under the finger, ready to be dragged.</summary>
        public void Appear()
        {
        }

        public void EnableMoving()
        {
        }
    }
}
