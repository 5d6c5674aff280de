/*
 * Laser trail that copies its target's position every frame while the target exists and is active.
 */
using UnityEngine;

public class LazerTrailController : EffectsController
{


    public LazerTrailController()
    {
    }

    protected void Awake()
    {
        base.Start();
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
    }

    public override void Stop()
    {
        base.Stop();
        // Clearing target on Stop makes Update stop following it.
        target = null;
    }
}
