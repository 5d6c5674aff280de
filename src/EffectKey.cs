/*
 * Names of the pooled visual effects; EffectSpawner loads each from "Effects/<name>" in Resources.
 */
public enum EffectKey
{
    None,
    CarTires,
    EffectBurning,
    EffectElectricClearBuff_S,
    EffectElectricClearBuff_M,
    EffectElectricClearBuff_L,
    FreezeFx,
    GlueEffect_L,
    Smudge1,
    Smudge2
}
