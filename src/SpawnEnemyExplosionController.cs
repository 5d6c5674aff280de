/*
 * Single pool of enemy explosion objects. Get pops the most recently pushed object. When the pool
 * is empty, it instead instantiates a randomly chosen prefab and records it in tempList. Objects
 * come back through Push, Remove takes one out of the pool, and Reload pushes every tracked object
 * that is still active.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SpawnEnemyExplosionController : SingletonMonoBehaviour<SpawnEnemyExplosionController>
{
    public List<EnemyExplosionController> effectExplosionsFrefab = new List<EnemyExplosionController>();
    public List<EnemyExplosionController> poolEffectExplosion = new List<EnemyExplosionController>();

    /// <summary>
    /// Because it is not serialized, Unity starts this list empty instead of restoring it from the
    /// scene.
    /// </summary>
    [NonSerialized]
    public List<EnemyExplosionController> tempList = new List<EnemyExplosionController>();

    public GameObject Get()
    {
        EnemyExplosionController returnVal = null;

        if (effectExplosionsFrefab.Count > 0)
        {
            if (poolEffectExplosion.Count == 0)
            {

                // Integer Random.Range excludes the upper bound, so with 3 prefabs the index is 0,
                // 1 or 2.
                int index = UnityEngine.Random.Range(0, effectExplosionsFrefab.Count);
                returnVal = Instantiate(effectExplosionsFrefab[index]);
                tempList.Add(returnVal);
            }
            else
            {

                int t = poolEffectExplosion.Count - 1;
                returnVal = poolEffectExplosion[t];
                poolEffectExplosion.RemoveAt(t);
            }
            returnVal.gameObject.SetActive(true);
        }
        else
        {
            Debug.LogError("Need add prefabs for pool!");
        }

        return returnVal.gameObject;
    }

    internal void Remove(EnemyExplosionController enemyExplosionController)
    {
        poolEffectExplosion.Remove(enemyExplosionController);
    }

    public void Push(EnemyExplosionController effect)
    {
        poolEffectExplosion.Add(effect);
    }

    public void ReInsertPool()
    {
        foreach (EnemyExplosionController child in tempList)
        {
            if (child.gameObject.activeSelf)
            {
                Push(child);

            }
        }
    }

    public void Reload()
    {
        ReInsertPool();
    }
}
