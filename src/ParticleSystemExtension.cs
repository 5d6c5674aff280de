/*
 * Extension helpers that switch a particle system's emission on or off and read or write its
 * constant emission rate.
 */
using UnityEngine;

public static class ParticleSystemExtension
{
    public static void EnableEmission(this ParticleSystem particleSystem, bool enabled)
    {
        ParticleSystem.EmissionModule emission = particleSystem.emission;
        emission.enabled = enabled;
    }

    public static float GetEmissionRate(this ParticleSystem particleSystem)
    {
        return particleSystem.emission.rate.constantMax;
    }

    public static void SetEmissionRate(this ParticleSystem particleSystem, float emissionRate)
    {
        ParticleSystem.EmissionModule emission = particleSystem.emission;
        // MinMaxCurve is a struct, so the rate is copied, changed and assigned back; changing the
        // copy alone would have no effect.
        ParticleSystem.MinMaxCurve rate = emission.rate;
        rate.constantMax = emissionRate;
        emission.rate = rate;
    }
}
