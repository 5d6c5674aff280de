/*
 * Turns the health left at the end of a battle, as a percentage, into the star count earned for
 * the battle level.
 */
namespace Parameter
{
    public class StarParameter : Singleton<StarParameter>
    {
        /// <summary>Stars for a battle level (BattleLevel as int) and the health left in percent.</summary>
        public int GetStar(int battleLevel, int healthPercent)
        {
            return 0;
        }
    }
}
