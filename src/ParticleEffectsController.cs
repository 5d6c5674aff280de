/*
 * Particle effect that calls its own Stop once its ParticleSystem has no live particles left.
 */
using UnityEngine;

public class ParticleEffectsController : EffectsController
{
    protected ParticleSystem parSystem;


    public ParticleEffectsController()
    {
    }

    private void Awake()
    {
        // A ParticleSystem is needed on the same GameObject, because Update reads parSystem
        // without a check.
        parSystem = GetComponent<ParticleSystem>();
    }

    private void Update()
    {
        UpdateStopWhenClearAllChild();
    }

    private void UpdateStopWhenClearAllChild()
    {
        if (!parSystem.IsAlive())
        {
            Stop();
        }
    }
}
