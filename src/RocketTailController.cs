/*
 * Rocket tail that follows its target and drives a smoke ParticleSystem. The smoke emits at a rate
 * of 20 while playing and at zero after Stop.
 */
using UnityEngine;

public class RocketTailController : EffectsController
{
    [SerializeField]
    private ParticleSystem smoke;
    private float startRate;


    public RocketTailController()
    {
    }

    protected void Awake()
    {
        base.Start();
        startRate = 20;
    }

    private void Update()
    {
        if (target && target.activeSelf)
        {
            transform.position = target.transform.position;
        }
    }

    public override void Play()
    {
        base.Play();
        smoke.Play();

        smoke.SetEmissionRate(startRate);
    }

    public override void Stop()
    {
        base.Stop();
        target = null;
        // A zero rate stops new smoke, while particles already emitted live out their lifetime.
        smoke.SetEmissionRate(0);
    }

}
