/*
 * How a buff added under a key that already holds one is combined with it: the greater or the
 * smaller of the two is kept (chosen separately for the value and for the duration).
 */
namespace Gameplay
{
    public enum BuffStackLogic
    {
        ChooseMax,
        ChooseMin
    }
}
