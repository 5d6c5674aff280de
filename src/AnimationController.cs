/*
 * Base of the effect animations that play toward a target (lasers, lightning, ice, buff links).
 * Run starts it. Stop asks it to finish: each subclass decides how, and ends by calling
 * StopImmediate or OnStop, which both mark it as no longer running. SetSize scales the effect to a
 * range; the base has nothing to scale.
 */
using UnityEngine;

public class AnimationController : MonoBehaviour
{
    private GameObject targetObject;

    /// <summary>Last position of the target, kept to finish drawing after the target is gone.</summary>
    public Vector3 targetLastPos;

    protected bool isRunning;

    public virtual GameObject target
    {
        get { return targetObject; }
        set { targetObject = value; }
    }

    public virtual void Run()
    {
        isRunning = true;
    }

    public virtual void Stop()
    {
    }

    public virtual void StopImmediate()
    {
        isRunning = false;
    }

    public virtual void OnStop()
    {
        isRunning = false;
    }

    public virtual void SetSize(float size)
    {
    }
}
