/*
 * Turns the health left at the end of a battle, as a percentage, into the star count earned for
 * the battle level. The table Parameters/star_parameter gives, per level, the least health in
 * percent that earns each star count; it is read on first use.
 */
using System.Collections.Generic;
using Data;

namespace Parameter
{
    public class StarParameter : Singleton<StarParameter>
    {
        private List<Dictionary<string, object>> rows;

        /// <summary>Stars for a battle level (BattleLevel as int) and the health left in percent.</summary>
        public int GetStar(int battleLevel, int healthPercent)
        {
            if (rows == null)
            {
                rows = CSVReader.Read("Parameters/star_parameter");
            }
            int star = 0;
            foreach (Dictionary<string, object> row in rows)
            {
                if ((int)row["level"] == battleLevel && healthPercent >= (int)row["health_percent"] && (int)row["star"] > star)
                {
                    star = (int)row["star"];
                }
            }
            return star;
        }
    }
}
