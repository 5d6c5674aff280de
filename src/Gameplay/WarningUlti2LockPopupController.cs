/*
 * Popup telling the player that a tower's second ultimate branch is still locked.
 */
namespace Gameplay
{
    public class WarningUlti2LockPopupController : GameplayPopupController
    {
    }
}
