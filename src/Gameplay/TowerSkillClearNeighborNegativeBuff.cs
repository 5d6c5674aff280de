/*
 * A tower behaviour that, on a repeating cooldown, calls RemoveBuffs(false) on every neighboring
 * tower and then dispatches onActivate. Update runs only while enabled, which lasts from
 * OnBuildFinished until the tower returns to the pool. OnAppear sets the cooldown from the reload
 * parameter, and the hellfire callbacks switch between the hellfire and normal reload.
 */
using GALDETRO.Core.Architecture;
using UnityEngine;

namespace Gameplay
{
    [RequireComponent(typeof(NeighborTowers))]
    public class TowerSkillClearNeighborNegativeBuff : TowerController
    {
        [HideInInspector][SerializeField] private NeighborTowers neighborTowers = null;

        /// <summary>
        /// Cooldown in seconds; the reload parameters are in milliseconds, so 2000 gives 2.
        /// </summary>
        float coolDownTime;

        /// <summary>
        /// Seconds left until the next activation.
        /// </summary>
        float coolDownTimeTracking;

        [SerializeField] private OrderedEventDispatcher onActivate = new OrderedEventDispatcher();

        public override void Initialize()
        {
            base.Initialize();
            // Kept disabled so Update does not tick before OnBuildFinished.
            enabled = false;
        }

        public override void OnAppear()
        {
            base.OnAppear();
            coolDownTime = TowerModel.OriginalParameter.reload / 1000f;
            // Starting at the full cooldown puts the first clear one full cooldown after the build
            // finishes.
            coolDownTimeTracking = coolDownTime;
            enabled = false;
        }

        public override void OnBuildFinished()
        {
            base.OnBuildFinished();
            enabled = true;
        }

        public override void OnHellFireStart()
        {
            base.OnHellFireStart();
            coolDownTime = TowerModel.OriginalParameter.reloadHellFire / 1000f;
            // Min keeps a shorter remaining time but caps a longer one at the new cooldown: 4 s
            // left with a 1.5 s hellfire reload becomes 1.5 s.
            coolDownTimeTracking = Mathf.Min(coolDownTime, coolDownTimeTracking);
        }

        public override void OnHellFireFinish()
        {
            base.OnHellFireFinish();
            coolDownTime = TowerModel.OriginalParameter.reload / 1000f;
            coolDownTimeTracking = Mathf.Min(coolDownTime, coolDownTimeTracking);
        }

        public override void OnReturnPool()
        {
            base.OnReturnPool();
            enabled = false;
        }

        public void Update()
        {
            coolDownTimeTracking -= Time.deltaTime;
            if (coolDownTimeTracking <= 0)
            {
                // Resetting to the full cooldown discards any overshoot past zero.
                coolDownTimeTracking = coolDownTime;
                ActivateSkill();
            }
        }
        public void Reset()
        {
            neighborTowers = GetComponent<NeighborTowers>();
        }

        void ActivateSkill()
        {
            ClearNegativeBuffForNeighbors();
            onActivate.Dispatch();
        }

        void ClearNegativeBuffForNeighbors()
        {
            for (EnumeratorHandle<TowerModel> handle = neighborTowers.GetFirst(); handle.Value != null; handle = neighborTowers.GetNextTower(handle))
            {
                handle.Value.BuffsHolder.RemoveBuffs(false);
            }
        }
    }
}
