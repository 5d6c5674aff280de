/*
 * Names used by the enemy skill table (Parameters/enemies_skills): the skill ids after the
 * enemies' skill logics, what a skill targets and what it does to its targets.
 */
public enum EnemySkilId
{
    Haste,
    Heal,
    Dodge,
    Exhaust,
    CreateOthers,
    PerfectDefense
}

public enum EnemyTargetType
{
    Self,
    Allies,
    Towers
}

public enum EnemySkilEffectType
{
    SpeedUp,
    RestoreHealth,
    Evade,
    DisableTower,
    Spawn,
    Invulnerable
}
