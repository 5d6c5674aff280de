/*
 * Empty base class shared by the special weapon controllers.
 */
namespace Gameplay
{
    public class SpecialWeaponController : MyCustom.CustomMonoBehaviour
    {

    }
}
