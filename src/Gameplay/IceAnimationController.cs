/*
 * Controls a tower attack particle effect. Start records the inspector emission rate and lifetime
 * as the running values, then hides the effect. Run turns emission and child objects on, while
 * Stop lets the effect linger for one second before OnStop shuts them off. Update stops the effect
 * once the target is gone.
 */
namespace Gameplay
{
    using UnityEngine;

    public class IceAnimationController : TowerAttackEffectController
    {
        public float runningEmissionRate;
        public float runningTimeLife;

        ParticleSystem par;
        
        protected override void Awake()
        {
            base.Awake();
            par = GetComponent<ParticleSystem>();
        }

        public void Start()
        {
            runningEmissionRate = par.GetEmissionRate();
            runningTimeLife = GetComponent<ParticleSystem>().startLifetime;

            StopImmediate();
        }

        public void Update()
        {
            if (isRunning && !target)
            {
                Stop();
            }
        }

        public override void Run()
        {
            base.Run();
            // Cancels a pending delayed OnStop from an earlier Stop, so a quick restart is not
            // switched off a second later.
            CancelInvoke("OnStop");
            par.SetEmissionRate(runningEmissionRate);

            foreach (Transform child in transform)
            {
                child.gameObject.SetActive(true);
            }
        }

        public override void Stop()
        {
            base.Stop();
            Invoke("OnStop", 1f);
        }

        public override void StopImmediate()
        {
            base.StopImmediate();
            par.SetEmissionRate(0);

            foreach (Transform child in transform)
            {
                child.gameObject.SetActive(false);
            }
        }

        public override void SetSize(float size)
        {
            base.SetSize(size);

            // Scales from the cached lifetime, not the current one; e.g. a base of 0.5 s and size
            // 2 give 1 s, and repeated calls do not compound.
            GetComponent<ParticleSystem>().startLifetime = runningTimeLife * size;
        }

        public override void OnStop()
        {
            base.OnStop();
            par.SetEmissionRate(0);

            foreach (Transform child in transform)
            {
                child.gameObject.SetActive(false);
            }
        }
    }
}
