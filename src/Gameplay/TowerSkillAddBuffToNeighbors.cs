/*
 * A tower behaviour that applies a configured list of buffs to each neighboring tower. AddBuff
 * walks the NeighborTowers handles and adds every BuffDefinition to each tower. For an enhancer
 * tower, it also aims one attack animation at each neighbor that has a TowerAttackController and
 * links that neighbor back to this tower. Animations are stopped when the tower appears, and their
 * targets are cleared when it returns to the pool.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Gameplay
{
    public class TowerSkillAddBuffToNeighbors : TowerController
    {
        [SerializeField] private NeighborTowers neighborTowers;
        /// <summary>
        /// When set, neighbors that attack get an animation and a back-reference to this tower.
        /// </summary>
        [SerializeField] bool isForEnhancerTower;
        /// <summary>
        /// One animation per attacking neighbor; neighbors past the end of this list still get
        /// their buffs, just no animation.
        /// </summary>
        [SerializeField] List<AnimationController> animationAttack;

        [SerializeField] private List<BuffDefinition> buffs = new List<BuffDefinition>();

        public void AddBuff()
        {
            // i advances only when an animation is assigned, so it indexes animationAttack
            // separately from the neighbor order.
            int i = 0;
            // Iteration stops at the first handle whose Value is null.
            for (EnumeratorHandle<TowerModel> handle = neighborTowers.GetFirst(); handle.Value != null; handle = neighborTowers.GetNextTower(handle) )
            {
                TowerModel towerModel = handle.Value;
                AddAllBuffsToTower(towerModel);
                if (isForEnhancerTower && i < animationAttack.Count && towerModel.GetComponent<TowerAttackController>() !=null)
                {
                    animationAttack[i].target = towerModel.gameObject;
                    animationAttack[i].Run();
                    // Sized from this tower's own range, stored in hundredths: attackRangeMax 300
                    // gives size 3.
                    animationAttack[i].SetSize(TowerModel.OriginalParameter.attackRangeMax/100f);
                    i++;
                    // TowerModel here is this tower's own model, recorded on the neighbor.
                    towerModel.connectedEnhancerTower = TowerModel;
                }

            }
        }

        private void AddSingleBuffToTower(BuffDefinition buffDefinition,TowerModel towerModel)
        {
            towerModel.BuffsHolder.AddBuff(buffDefinition.BuffKey,buffDefinition.GetBuff(),buffDefinition.ValueStackLogic,buffDefinition.DurationStackLogic);
        }

        private void AddAllBuffsToTower(TowerModel towerModel)
        {
            for (int i = 0; i < buffs.Count; i++)
            {
                AddSingleBuffToTower(buffs[i],towerModel);
            }
        }

        [Serializable]
        struct BuffDefinition
        {
            [SerializeField] private string name;
            [SerializeField] private bool isPositive;
            [SerializeField] [BuffKeyAttribute(BuffKeyAttribute.KeyType.ToTower)] private string buffKey;
            [SerializeField] private float value;
            [SerializeField] private float duration;
            [SerializeField] private BuffStackLogic valueStackLogic;
            [SerializeField] private BuffStackLogic durationStackLogic;

            public BuffStackLogic DurationStackLogic { get => durationStackLogic; private set => durationStackLogic = value; }

             public BuffStackLogic ValueStackLogic { get => valueStackLogic; private set => valueStackLogic = value; }

            public string BuffKey { get => buffKey; private set => buffKey = value; }

            /// <summary>
            /// Each call builds a new Buff from the serialized isPositive, value and duration, so
            /// each tower gets its own instance.
            /// </summary>
            public Buff GetBuff()
            {
                return new Buff(isPositive, value,duration);
            }
        }

        public override void OnAppear()
        {
            base.OnAppear();
            foreach (AnimationController buffEffect in animationAttack)
            {
                // Stopping on appear clears any animation still running from a previous use of
                // this pooled tower.
                buffEffect.StopImmediate();
            }
        }

        public override void OnReturnPool()
        {
            base.OnReturnPool();
            foreach (AnimationController buffEffect in animationAttack)
            {
                // Clearing targets on return keeps animations from pointing at towers from the
                // last placement.
                buffEffect.target = null;
            }
        }
    }
}
