/*
 * Tracks which enemies currently carry an electric effect, so a check can tell whether another one
 * may start on them. Effects add an enemy with Push and remove it when they return. Removal runs
 * as a coroutine on this manager after a three-second wait in scaled time, so the enemy stays
 * listed for that long.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

// Manager giúp các đoom điện với 1 đoom ko bị kích hoạt thời điểm giống nhau (để hiệu ứng nhìn đỡ loạn)
namespace Gameplay
{
    public class ElectricEffectManager : SingletonMonoBehaviour<ElectricEffectManager>
    {
        private List<EnemyModel> enemiesActivation = new List<EnemyModel>();

        public ElectricEffectManager()
        {
        }


        public void PushEnemyIntoListActivation(EnemyModel enemy)
        {
            // Duplicates are allowed, and each removal takes out only one entry.
            enemiesActivation.Add(enemy);
        }

        public void RemoveEnemyOutListActivation(EnemyModel enemy)
        {
            StartCoroutine(RemoveEnemy(enemy)); 
        }

        IEnumerator RemoveEnemy(EnemyModel enemy)
        {
            float delayTime = ((100 - enemy.GetSpeedPercent()) / 2) * 0.02f * 1.5f;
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
