/*
 * Drops diamonds at the enemy's cached position. The chance and amount range are copied from the
 * enemy's parameters each time it appears. The drop runs automatically when health runs out,
 * unless the serialized flag is off, and TryDropDiamond can also be called directly.
 */
using UnityEngine;

namespace Gameplay {
    public class EnemyDropDiamondController : EnemyController {
        [SerializeField] private bool autoDropWhenHealthIsZero = true;
        private float dropDiamondPercent;
        private int dropDiamondAmountMin;

        private int dropDiamondAmountMax;

        public void Awake() {
            this.EnemyModel.HealthController.OnOutOfHealth += this.HealthController_OnOutOfHealth;
        }

        private void HealthController_OnOutOfHealth() {
            if(this.autoDropWhenHealthIsZero == true) {
                this.TryDropDiamond();
            }
        }

        public override void OnAppear() {
            base.OnAppear();
            this.dropDiamondPercent = this.EnemyModel.OrginalParameter.dropDiamondPercent;
            this.dropDiamondAmountMin = this.EnemyModel.OrginalParameter.dropDiamondAmountMin;
            this.dropDiamondAmountMax = this.EnemyModel.OrginalParameter.dropDiamondAmountMax;
        }

        public void TryDropDiamond() {
            // The int overload of Random.Range returns 0 to 99, so a percent of 25 succeeds on 25
            // of the 100 values. Nothing drops once the game is over.
            bool drop = Random.Range(0, 100) < dropDiamondPercent && !GameData.Instance.IsGameOver;
            if (drop) {
                // The upper bound is exclusive, so the +1 makes the maximum reachable: min 2 and
                // max 4 give 2, 3 or 4.
                int amount = Random.Range(dropDiamondAmountMin, dropDiamondAmountMax + 1);
                SingletonMonoBehaviour<DiamondDropper>.Instance.DropAt(EnemyModel.CachedPosition, amount);
            }
        }
    }
}
