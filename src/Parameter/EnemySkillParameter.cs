using System.Collections.Generic;

namespace Parameter
{
    /// <summary>Holds the enemy skill table by skill id; a later row with the same id replaces the earlier one.</summary>
    public class EnemySkillParameter : Singleton<EnemySkillParameter>
    {
        private readonly Dictionary<EnemySkilId, EnemySkillData> skills = new Dictionary<EnemySkilId, EnemySkillData>();

        public void SetValue(EnemySkilId id, EnemySkillData data)
        {
            skills[id] = data;
        }

        public EnemySkillData GetValue(EnemySkilId id)
        {
            return skills[id];
        }
    }
}
