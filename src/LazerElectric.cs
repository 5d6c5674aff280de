/*
 * Runs an electric effect and a laser together as one weapon animation, passing the current target
 * to both every frame while running. When the target disappears, it keeps running for three more
 * frames and then stops all three at once.
 */
using UnityEngine;

public class LazerElectric : AnimationController {

    public ElectricAnimation electric;
    public LazeController lazer;
    private int framesWithoutTarget;
    public override GameObject target
    {
        get
        {
            return base.target;
        }

        // The laser receives targetLastPos as stored now, and Update refreshes that value only
        // while a target exists.
        set
        {
            base.target = value;
            electric.target = target;
            lazer.target = target;
            lazer.targetLastPos = targetLastPos;
        }
    }
    public void Update()
    {
        if (isRunning)
        {
            electric.target = target;
            lazer.target = target;
            if (target)
            {
                targetLastPos = target.transform.position;
                framesWithoutTarget = 0;
            }
            else
            {
                // After the target is lost, three more frames pass before the stop; StopImmediate
                // resets the count to 0.
                if(framesWithoutTarget < 3)
                {
                    CountFrameWithoutTarget();
                }
                else
                {
                    StopImmediate();
                }             
            }
        }
    }

    private void CountFrameWithoutTarget()
    {
        framesWithoutTarget++;
    }

    public override void Run()
    {
        base.Run();
        electric.Run();
        lazer.Run();
    }

    public override void Stop()
    {
        base.Stop();
        // Goes through the overridden setter, so both parts lose their target too.
        target = null;
        electric.Stop();
        lazer.Stop();
    }


    public override void StopImmediate()
    {
        base.StopImmediate();
        electric.StopImmediate();
        lazer.StopImmediate();
        isRunning = false;
        framesWithoutTarget = 0;
    }
}
