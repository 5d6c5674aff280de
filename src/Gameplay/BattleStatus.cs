/*
 * How a battle ended, as the end-game popup records it. None is the value before any end (an
 * endless run never sets it), which the analytics report as a plain "end".
 */
namespace Gameplay
{
    public enum BattleStatus
    {
        None,
        Victory,
        Defeat
    }
}
