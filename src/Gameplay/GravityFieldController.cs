/*
 * The gravity field special weapon: dragged onto the map, it slows the enemies inside it for a
 * while.
 */
namespace Gameplay
{
    public class GravityFieldController : SpecialWeaponController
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
