/*
 * Name-based object pool. GetPool finds or creates a scene object named "<prefab name> Pool" under
 * a shared "Pooling" parent. The prefab object passed in becomes the pool's first available
 * instance. GetObject hands out the most recently returned object or clones the prefab, and
 * AddObject deactivates an object and takes it back.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectPool : MonoBehaviour
{
	[SerializeField]
	PooledObject prefab;

	[SerializeField]
	List<PooledObject> availableObjects = new List<PooledObject>();

	public static ObjectPool GetPool(PooledObject prefab)
	{
		GameObject obj;
		ObjectPool pool = null;
		// The name is the only lookup key, so two prefabs with the same name share one pool.
		string poolName = prefab.name + " Pool";
		obj = GameObject.Find (poolName);
		if (null == obj)
		{
			obj = new GameObject(poolName);
			pool = obj.AddComponent<ObjectPool>();
			pool.prefab = prefab;

			string parent = "Pooling";
			GameObject poolObj = GameObject.Find (parent);
			if (null == poolObj)
			{			
				poolObj = new GameObject(parent);
			}
			obj.transform.parent = poolObj.transform;
			// The passed object itself is moved under the pool and counted as available, so the
			// first GetObject returns it instead of a clone.
			prefab.transform.SetParent (obj.transform, false);
			prefab.Pool = pool;
			pool.availableObjects.Add(prefab);
		}
		else
		{
			pool = obj.GetComponent<ObjectPool>();
		}

		return pool;
	}

	public PooledObject GetObject()
	{
		PooledObject instance;
		int lastAvailableIndex = availableObjects.Count - 1;
		if (lastAvailableIndex >= 0) {
			// Objects are taken from the end of the list, so the last one returned is reused
			// first.
			instance = availableObjects [lastAvailableIndex];
			availableObjects.RemoveAt (lastAvailableIndex);
		} else {
			instance = Instantiate (prefab);
			instance.name = prefab.name;
			instance.transform.SetParent (transform, false);
			instance.Pool = this;
		}
		return instance;
	}

	public void AddObject(PooledObject obj)
	{
		// The Contains check stops a double return from adding the same object twice; it is a
		// linear scan.
		if (!availableObjects.Contains (obj)) 
		{
			obj.gameObject.SetActive(false);
			availableObjects.Add (obj);
		}
	}
}
