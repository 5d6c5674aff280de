/*
 * One buff or debuff as it is added to a BuffsHolder: whether it helps its holder, its value (a
 * percentage, an amount per second or a flag, by key) and how long it lasts in seconds.
 */
namespace Gameplay
{
    public class Buff
    {
        public bool IsPositive { get; private set; }
        public float Value { get; private set; }
        public float Duration { get; private set; }

        public Buff(bool isPositive, float value, float duration)
        {
            IsPositive = isPositive;
            Value = value;
            Duration = duration;
        }
    }
}
