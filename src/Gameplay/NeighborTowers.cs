/*
 * Keeps, for a built tower, a list of other active towers within its maximum attack range, sorted
 * by distance, and lets callers walk the first NumberOfNeighbors valid ones. The list is built in
 * OnBuildFinished from GameData's active towers and kept current through GameData's add and remove
 * events. Returning to the pool clears it and removes the listeners. An optional ConditionChecker
 * filters towers as they enter the list, while validity (active, and for enhancer use not claimed
 * by another active enhancer) is checked when reading.
 */
namespace Gameplay
{
    using System.Collections.Generic;
    using UnityEngine;

    public class NeighborTowers : TowerController
    {
        public delegate bool ConditionChecker(TowerModel towerModel);

        [SerializeField]
        private int numberOfNeighbors;

        [SerializeField]
        private bool isForEnhancerTower;

        /// <summary>
        /// Square of the maximum range, so comparisons skip the square root; e.g. attackRangeMax
        /// 250 gives 2.5 units and 6.25 here.
        /// </summary>
        private float squaredRange;

        ConditionChecker additionalConditionChecker;

        List<TowerModel> inRangeNeighbors = new List<TowerModel>();
        /// <summary>
        /// Parallel to inRangeNeighbors: entry i holds the squared distance of tower i in ascending
        /// order, and both lists must be changed together.
        /// </summary>
        List<float> towerSquaredDistances = new List<float>();

        public int NumberOfNeighbors { get => numberOfNeighbors; set => numberOfNeighbors = value; }

        public ConditionChecker AdditionalConditionChecker { get => additionalConditionChecker; set {
                additionalConditionChecker = value;

                // Setting the checker rebuilds the list so the new filter also applies to towers
                // already known.
                RefreshInRangeNeighborsList();
            }
        }

        public override void Initialize()
        {
            base.Initialize();
        }

        public override void OnBuildFinished()
        {
            base.OnBuildFinished();

            squaredRange = TowerModel.OriginalParameter.attackRangeMax / 100f;
            squaredRange *= squaredRange;

            RefreshInRangeNeighborsList();

            AddListeners();
        }

        public override void OnReturnPool()
        {
            base.OnReturnPool();

            RemoveListeners();

            ClearInRangeNeighborsList();
        }

        bool IsValidTower(TowerModel tower)
        {
            return tower.isActiveAndEnabled && EnhancerTowerChecker(tower);
        }

        public EnumeratorHandle<TowerModel> GetFirst()
        {
            // Starts at index -1 with count 0 so the scan begins at the first list entry.
            return GetNextTower(new EnumeratorHandle<TowerModel>(0, -1, null));
        }

        public EnumeratorHandle<TowerModel> GetNextTower(EnumeratorHandle<TowerModel> current)
        {
            // Value stays null unless a valid tower is found, so a null Value marks the end. E.g.
            // with numberOfNeighbors 2 and [A invalid, B, C, D], calls return B (index 1), then C
            // (index 2), then null because the count has reached 2.
            EnumeratorHandle<TowerModel> next = new EnumeratorHandle<TowerModel>(current.Count, current.Index, null);
            if (current.Count >= numberOfNeighbors)
                return next;
            for (int i = current.Index + 1; i < inRangeNeighbors.Count; i++)
            {
                TowerModel tower = inRangeNeighbors[i];
                if (IsValidTower(tower))
                {
                    next.Index = i;
                    next.Count++;
                    next.Value = tower;
                    break;
                }
            }
            return next;
        }

        bool EnhancerTowerChecker(TowerModel inRangeTowerModel)
        {
            if (!isForEnhancerTower)
                return true;

            // A tower passes if it has no enhancer, is already connected to this one, or its
            // enhancer is inactive.
            return inRangeTowerModel.connectedEnhancerTower == null || inRangeTowerModel.connectedEnhancerTower == TowerModel || !inRangeTowerModel.connectedEnhancerTower.isActiveAndEnabled;
        }

        #region add/remove listeners
        void AddListeners()
        {
            GameData.Instance.OnTowerAdded += Instance_OnTowerAdded;
            GameData.Instance.OnTowerRemoved += Instance_OnTowerRemoved;
        }

        private void Instance_OnTowerRemoved(TowerModel removedTower, bool isSold)
        {
            // this is current tower
            if (removedTower == TowerModel)
                return;

            if (inRangeNeighbors.Contains(removedTower))
            {
                // The index is read before removing so the matching distance can be removed at the
                // same position.
                int index = inRangeNeighbors.IndexOf(removedTower);
                inRangeNeighbors.Remove(removedTower);
                towerSquaredDistances.RemoveAt(index);
            }
        }

        private void Instance_OnTowerAdded(TowerModel addedTower)
        {
            // this is current tower
            if (addedTower == TowerModel)
                return;

            TryAddTowerToNeighborsList(addedTower);
        }
        #endregion

        [ContextMenu("RefreshInRangeNeighborsList")]
        void RefreshInRangeNeighborsList()
        {
            ClearInRangeNeighborsList();

            foreach (var tower in GameData.Instance.ListActiveTower)
            {
                if (tower == TowerModel)
                    continue;
                TryAddTowerToNeighborsList(tower);
            }
        }

        void ClearInRangeNeighborsList()
        {
            inRangeNeighbors.Clear();
            towerSquaredDistances.Clear();
        }

        bool TryAddTowerToNeighborsList(TowerModel towerModel)
        {
            if (additionalConditionChecker != null && !additionalConditionChecker(towerModel))
                return false;
            float squaredDistance = (transform.position - towerModel.transform.position).sqrMagnitude;
            // Towers exactly at the range are kept; only strictly farther ones are rejected.
            if (squaredDistance > squaredRange)
                return false;
            for (int i = 0; i < inRangeNeighbors.Count; i++)
            {
                // Inserts before the first strictly larger distance, so equal distances keep
                // insertion order; e.g. [1, 4] plus 2 gives [1, 2, 4].
                if (squaredDistance < towerSquaredDistances[i])
                {
                    {
                        inRangeNeighbors.Insert(i, towerModel);
                        towerSquaredDistances.Insert(i, squaredDistance);
                    }
                    return true;
                }
            }
            
            inRangeNeighbors.Add(towerModel);
            towerSquaredDistances.Add(squaredDistance);
            
            return true;
        }


        void RemoveListeners()
        {
            GameData.Instance.OnTowerAdded -= Instance_OnTowerAdded;
            GameData.Instance.OnTowerRemoved -= Instance_OnTowerRemoved;
        }

        public void OnDestroy()
        {
            RemoveListeners();
        }
    }
}
