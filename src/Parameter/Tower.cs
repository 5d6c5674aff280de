/*
 * Plain data: each field is public with no initializer, so a value the table leaves unset reads as
 * zero, false or null. TowerParameter files each row under id and then level, and its getters
 * return these fields, or 0 (or "--" for texts) when no row matches.
 */
namespace Parameter
{
    /// <summary>One row of the tower table: one tower id at one level.</summary>
    public class Tower
    {
        /// <summary>
        /// Together with level, this forms the pair that keys the row; a later row with the same
        /// pair replaces the earlier one.
        /// </summary>
        public int id;
        public string name;
        public int level;
        public int price;
        public int reload;
        public int reloadHellFire;
        public int attackRangeMin;
        public int attackRangeMax;
        public int angularVelocity;
        public int damageRound;
        public int damageAir;
        public int damageHellFireRound;
        public int damageHellFireAir;
        public int criticalStrikeChance;
        public int damageBonusPercent;
        public int damageBonusPercentHellfire;
        public int slowPercent;
        public int slowTime;
        public bool isAirAttack;
        public bool isRoundAttack;
        public int awarenessRange;
        public int bulletSpeed;
        public int bulletAoe;
        public int size;
        public int timeBuild;
        public int value;
        public int hellFireCoolDown;
        public int hellFireTime;
        public int maxInteraction;
        /// <summary>
        /// TowerParameter reads this, and rangePercent, only from the level 0 row.
        /// </summary>
        public int damagePercent;
        public int rangePercent;
        public int reloadPercent;
        public int moneyToUnlock;
        public string shortDescription;
        public string description;
        public string descriptionUpgrade;
    }
}
