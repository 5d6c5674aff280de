/*
 * Base of the components that make a tower attack; a tower that has one is an attacking tower.
 */
namespace Gameplay
{
    public class TowerAttackController : TowerController
    {
    }
}
