namespace Parameter
{
    /// <summary>One row of the enemy table: one enemy id at one level; speed is in units per second.</summary>
    public class Enemy
    {
        public int id;
        public string name;
        public int level;
        public int health;
        public float speed;
        public int value;
        public bool isBoss;
        public bool isAir;
        public string decription;
        public string skillDescription;
        public int sizePercent;
        public int healthPercent;
        public int speedPercent;
        public int dropDiamondPercent;
        public int dropDiamondAmountMin;
        public int dropDiamondAmountMax;
    }
}
