/*
 * Keeps, for one enemy, the other active enemies within range, sorted nearest first. The list is
 * rebuilt every frame and on appear from GameData's active list. Callers walk it with GetFirst and
 * GetNextEnemy, which skip inactive entries and stop after NumberOfEnemies results.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Gameplay {
    public class NeighborEnemies : EnemyController {
        /// <summary>
        /// Divided by 100 to get world units before comparing distances.
        /// </summary>
        [SerializeField] private float rangeInPixels = 100f;
        [SerializeField] private int numberOfEnemies = 4;

        [SerializeField] private List<EnemyModel> inRangeEnemies = new List<EnemyModel>();
        private List<float> enemySquaredDistances = new List<float>();
        public int NumberOfEnemies { get => numberOfEnemies; set => numberOfEnemies = value; }
        public float RangeInPixels {
            get => rangeInPixels;
            set {
                rangeInPixels = value;
                RefreshInRangeNeighborsList();
            }
        }

        public EnumeratorHandle<EnemyModel> GetFirst() {
            // An Index of -1 makes the search start at entry 0.
            return GetNextEnemy(new EnumeratorHandle<EnemyModel>(0, -1, null));
        }

        /// <summary>
        /// The returned Value is null when the cap is reached or no further active enemy remains,
        /// so callers stop on null. The handle keeps the index reached so the next call continues
        /// after it.
        /// </summary>
        public EnumeratorHandle<EnemyModel> GetNextEnemy(EnumeratorHandle<EnemyModel> current) {
            EnumeratorHandle<EnemyModel> result = new EnumeratorHandle<EnemyModel>(current.Count, current.Index, null);
            if(current.Count >= numberOfEnemies) {
                return result;
            }

            for(int i = current.Index + 1; i < inRangeEnemies.Count; i++) {
                var enemyModel = inRangeEnemies[i];
                if (enemyModel.isActiveAndEnabled) {
                    result.Index = i;
                    result.Count++;
                    result.Value = enemyModel;
                    break;
                }
            }

            return result;
        }

        public override void OnAppear() {
            base.OnAppear();

            RefreshInRangeNeighborsList();
        }

        private void Update() {
            RefreshInRangeNeighborsList();
        }
        private void RefreshInRangeNeighborsList() {
            inRangeEnemies.Clear();
            enemySquaredDistances.Clear();
            var enemies = GameData.Instance.listActiveEnemy;

            var count = enemies.Count;
            for(var i = 0; i < count; i++) {
                EnemyModel enemyModel = enemies[i];
                // Skips its own model, so an enemy is never its own neighbor.
                if (enemyModel != this.EnemyModel) {
                    TryAddEnemyToNeighborsList(enemyModel);
                }
            }
        }

        private bool TryAddEnemyToNeighborsList(EnemyModel enemyModel) {
            // A range of 150 pixels becomes 1.5 units and is compared squared, 2.25, against
            // squared distance, which avoids a square root.
            float checkRangeInSquared = RangeInPixels / 100f;
            checkRangeInSquared *= checkRangeInSquared;
            float enemySquaredDistance = (this.EnemyModel.CachedPosition - enemyModel.CachedPosition).sqrMagnitude;

            if(enemySquaredDistance > checkRangeInSquared) {
                return false;
            }

            // Inserts before the first farther entry to keep both parallel lists in ascending
            // order; an equal distance goes after the entries already there.
            for(int i = 0; i < inRangeEnemies.Count; i++) {
                if(enemySquaredDistance < enemySquaredDistances[i]) {
                    inRangeEnemies.Insert(i, enemyModel);
                    enemySquaredDistances.Insert(i, enemySquaredDistance);
                    return true;
                }
            }

            inRangeEnemies.Add(enemyModel);
            enemySquaredDistances.Add(enemySquaredDistance);
            return true;
        }

    }
}
