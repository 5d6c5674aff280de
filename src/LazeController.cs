/*
 * Draws a beam from firePosition to the current target with a LineRenderer, with optional particle
 * effects at the muzzle and at the hit point. Run activates the object, collapses the beam to the
 * muzzle and starts the effects. Update then stretches the beam to the target each frame and
 * records the target's last position. When the target disappears, the beam holds at that position
 * for delayFrame frames. After that, StopImmediate collapses it, stops the effects, resets the
 * counter and deactivates the object.
 */
using UnityEngine;

public class LazeController : TowerAttackEffectController
{
    private LineRenderer line;
    private float countTime;
    [SerializeField]
    private UnityAnimation effectStart;
    [SerializeField]
    private UnityAnimation effectEnd;
    private int countFrameToStop;
    /// <summary>
    /// Number of frames the beam stays on the last target position after the target is gone.
    /// </summary>
    private int delayFrame = 1;
    [SerializeField]
    private Transform firePosition;
    private Renderer _renderer;

    // Use this for initialization
    void Start()
    {
        _renderer = GetComponent<Renderer>();
        line = GetComponent<LineRenderer>();
        line.useWorldSpace = true;
        InitSize();
        StopImmediate();
    }

    // Update is called once per frame
    public void Update()
    {
        if (isRunning)
        {
            if (target)
            {
                Resize();
                targetLastPos = target.transform.position;
            }
            else
            {
                // E.g. with delayFrame 1, the first frame has count 0 and keeps the beam, raising
                // the count to 1; on the next frame 1 < 1 fails and StopImmediate runs.
                if (countFrameToStop < delayFrame)
                {
                    KeepVisible();
                }
                else
                {
                    StopImmediate();
                }
            }
        }
    }

    public override void Run()
    {
        base.Run();
        gameObject.SetActive(true);
        if (effectEnd) effectEnd.gameObject.SetActive(true);
        line.SetPosition(0, firePosition.position);
        line.SetPosition(1, firePosition.position);

        // Effects are played only when stopped, so calling Run while they are running does not
        // restart them.
        if (effectStart)
        {
            if (effectStart.gameObject.GetComponent<ParticleSystem>().isStopped)
            {
                effectStart.Play();
            }
        }
        if (effectEnd)
        {
            if (effectEnd.gameObject.GetComponent<ParticleSystem>().isStopped)
            {
                effectEnd.Play();
            }
        }

        // Run needs target to be set with an EnemyModel, because its parameters decide the sorting
        // order.
        Parameter.Enemy enemy = target.GetComponent<Gameplay.EnemyModel>().OrginalParameter;
        if (enemy.isAir) // laze always lay on top of all layer
        {
            if (effectEnd)
            {
                // Air targets draw the hit effect at order 1000, ground targets at 49; the order
                // is set on effectEnd and its direct children only.
                effectEnd.GetComponent<ParticleSystemRenderer>().sortingOrder = 1000;
                foreach(Transform child in effectEnd.transform)
                {
                    child.GetComponent<ParticleSystemRenderer>().sortingOrder = 1000;
                }
            }
        }
        else
        {
            if (effectEnd)
            {
                effectEnd.GetComponent<ParticleSystemRenderer>().sortingOrder = 49;
                foreach (Transform child in effectEnd.transform)
                {
                    child.GetComponent<ParticleSystemRenderer>().sortingOrder = 49;
                }
            }
        }
    }

    void InitSize()
    {
        line.SetPosition(0, firePosition.position);
        line.SetPosition(1, firePosition.position);
        if (effectEnd)
        {
            effectEnd.gameObject.SetActive(false);
        }
    }

    void Resize()
    {
        line.SetPosition(0, firePosition.position);
        Vector3 posToSetFinalPoint = target.transform.position;
        line.SetPosition(1, posToSetFinalPoint);
        if (effectEnd)
        {
            effectEnd.transform.position = posToSetFinalPoint;
        }
    }

    void KeepVisible()
    {
        line.SetPosition(0, firePosition.position);
        // Uses targetLastPos, which Update recorded while the target existed.
        Vector3 posToSetFinalPoint = targetLastPos;
        line.SetPosition(1, posToSetFinalPoint);
        if (effectEnd)
        {
            effectEnd.transform.position = posToSetFinalPoint;
        }
        countFrameToStop++;
    }

    public override void Stop()
    {
        base.Stop();
        target = null;
    }

    public override void StopImmediate()
    {
        base.StopImmediate();
        InitSize();
        target = null;
        OnStop();

        if (effectStart)
        {
            effectStart.Stop();
        }
        if (effectEnd)
        {
            effectEnd.Stop();
        }
        countFrameToStop = 0;
        // Deactivating the object hides the beam until the next Run.
        gameObject.SetActive(false);
    }

    void LookAtPos(Vector3 posToLook)
    {
        var look = posToLook - transform.position;
        // Adding 90 degrees turns local -Y toward posToLook.
        float AngleZ = Mathf.Atan2(look.y, look.x) * Mathf.Rad2Deg + 90;
        Quaternion rotation = Quaternion.AngleAxis(AngleZ, Vector3.forward);
        transform.rotation = rotation;
    }
}
