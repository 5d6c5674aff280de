namespace Parameter
{
    /// <summary>One row of the special weapon table; times are in milliseconds.</summary>
    public class Weapon
    {
        public int id;
        public string name;
        public int aoe;
        public int damage;
        public int cooldownTime;
        public int activationTime;
        public string decription;
        public int delayTime;
        public int slowPercent;
        public int moneyToUnlock;
        public bool isAttackAir;
        public int cooldownIncreaseTime;
    }
}
