/*
 * Keeps one pool of explosion objects per prefab, and a pool's index equals its prefab's index.
 * GetExplosion takes from the front of that pool, or instantiates a new child under this spawner
 * when the pool is empty. Members come back through Push with their own id. Every instantiated
 * object is also recorded in tempList, so Reload can push back all of them that are still active.
 */
using System.Collections.Generic;
using UnityEngine;
using Gameplay;

public class SpawnEffectExplosionController : SingletonMonoBehaviour<SpawnEffectExplosionController>
{
    public List<PoolMemberEffectExplosionController> effectExplosionsFrefab = new List<PoolMemberEffectExplosionController>();
    public List<List<PoolMemberEffectExplosionController>> poolEffectExplosion = new List<List<PoolMemberEffectExplosionController>>(); 
    public List<GameObject> tempList = new List<GameObject>();
    void Awake()
    {
        // Builds one empty list per prefab, so Awake must run before any GetExplosion or Push.
        poolEffectExplosion.Clear();
        for (int i = 0; i < effectExplosionsFrefab.Count; i++)
            poolEffectExplosion.Add(new List<PoolMemberEffectExplosionController>());
    }


    public GameObject GetExplosion(int id)
    {
        GameObject returnVal = null;
        if (id < poolEffectExplosion.Count)
        {
            if (poolEffectExplosion[id].Count == 0)
            {
                returnVal = Instantiate(effectExplosionsFrefab[id].gameObject);
                returnVal.gameObject.transform.parent = transform;
                if (!tempList.Contains(returnVal))
                {
                    tempList.Add(returnVal);
                }
            }
            else
            {
                returnVal = poolEffectExplosion[id][0].gameObject;
                poolEffectExplosion[id].RemoveAt(0);
            }
        }
        
        returnVal.gameObject.SetActive(true);
        return returnVal;
    }
	
	public void Push(PoolMemberEffectExplosionController effect, int id)
	{
        // An id outside the pool range is dropped without being stored.
        if (id < poolEffectExplosion.Count)
            poolEffectExplosion[id].Add(effect);
	}

    public void ReInsertPool()
    {
        foreach(GameObject child in tempList)
        {
            // Only objects that are still active are pushed back, each through its own ReturnPool
            // and id.
            if (child.activeSelf)
            {

                PoolMemberEffectExplosionController eff = child.GetComponent<PoolMemberEffectExplosionController>();
                eff.ReturnPool();
            }
        }
    }

    public void Reload()
    {
        ReInsertPool();
    }
}
