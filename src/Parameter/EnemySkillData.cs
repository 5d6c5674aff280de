namespace Parameter
{
    /// <summary>One row of the enemy skill table; times are in milliseconds.</summary>
    public class EnemySkillData
    {
        public string name;
        public string description;
        public int targetNumber;
        public EnemyTargetType targetType;
        public int duration;
        public int activationHp;
        public int activationTime;
        public int cooldDownTime;
        public int aoeSize;
        public EnemySkilEffectType effectType;
        public int effectData1;
        public int effectData2;
    }
}
