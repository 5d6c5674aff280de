/*
 * When an enemy appears, checks whether its ID counts as first-time and, if so, asks the new-enemy
 * UI manager to try to activate that enemy's button.
 */
using UnityEngine;

namespace Gameplay {

    /// <summary>
    /// DisallowMultipleComponent keeps a GameObject from carrying two of these, so the button
    /// request is not made twice per appearance.
    /// </summary>
    [DisallowMultipleComponent]
    public class EnemyFirstTimeAppear : EnemyController {
        public override void OnAppear() {
            base.OnAppear();
            var isFirstTime = Middle.UnlockedEnemies.IsEnemyFirstTime(EnemyModel.Id);
            if (isFirstTime)
            {
                NewEnemyInformationUIManager.Instance.TryActivateButton(EnemyModel.Id);
            }
        }
    }
}
