/*
 * Keeps a list of enemies marked as burning, so other code can check membership before spawning an
 * effect. Each removal takes effect three seconds after it is requested.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Gameplay
{
    //checking any enemies are inside before spawning effect
    public class BurningEffectManager : SingletonMonoBehaviour<BurningEffectManager>
    {
        [SerializeField]
        List<EnemyModel> enemiesActivation = new List<EnemyModel>();

        public void PushEnemyIntoListActivation(EnemyModel enemy)
        {
            // Has no duplicate check, and List.Remove drops only one occurrence, so an enemy added
            // twice needs two removals.
            enemiesActivation.Add(enemy);
        }

        public void RemoveEnemyOutListActivation(EnemyModel enemy)
        {
            StartCoroutine(RemoveEnemy(enemy));
        }

        IEnumerator RemoveEnemy(EnemyModel enemy)
        {
            float delayTime = (100 - enemy.GetSpeedPercent()) / 2 * 0.02f * 1.5f;
            // The delay is a fixed three seconds, so CheckIfEnemyIsInList keeps returning true for
            // that long.
            yield return new WaitForSeconds(3);
            enemiesActivation.Remove(enemy);
        }

        public bool CheckIfEnemyIsInList(EnemyModel enemy)
        {
            if (enemiesActivation.Contains(enemy))
            {
                return true;
            }
            return false;
        }
    }
}
