/*
 * Base class for enemy behaviours. Each one holds a reference to its EnemyModel and exposes
 * Initialize, OnAppear and OnReturnPool hooks, which do nothing here and are overridden by
 * subclasses.
 */
using UnityEngine;

namespace Gameplay {

    public abstract class EnemyController : MonoBehaviour {

        private EnemyModel enemyModel;

        public EnemyModel EnemyModel {
            get {
                return enemyModel;
            }
            set {
                enemyModel = value;
            }
        }

        public virtual void Initialize() { }

        public virtual void OnAppear() {}
        public virtual void OnReturnPool() {}
    }

}
