/*
 * The atomic bomb special weapon: dragged onto the map, it explodes where it is dropped and
 * damages every enemy in its area.
 */
namespace Gameplay
{
    public class AtomicBoomController : SpecialWeaponController
    {
        /// <summary>Shows the weapon under the finger, ready to be dragged.</summary>
        public void Appear()
        {
        }

        public void EnableMoving()
        {
        }

        public void Reload()
        {
        }
    }
}
