/*
 * Buff keys that more than one component reads.
 */
namespace Gameplay
{
    public static class BuffConstants
    {
        public const string SlowCommon = "SlowCommon";
        public const string Freeze = "Freeze";
        public const string Boss5 = "Boss5";
        public const string IgnoreSlowBuffs = "IgnoreSlowBuffs";
    }
}
