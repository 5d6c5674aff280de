/*
 * Pools tower instances per tower id and level in a jagged list sized from TowerParameter in
 * Awake. Get reuses the last pooled instance or clones a lazily loaded prototype. Push deactivates
 * a tower, stores it and starts its auto-destroy, which Get stops on reuse. Each instance created
 * by Get is recorded in tempList, so ReInsertPool and Reload can return the ones still active
 * through TowerModel.ReturnPool.
 */
using Gameplay;
using System;
using System.Collections.Generic;
using UnityEngine;
using Parameter;

namespace Gameplay
{
    public class SpawnTower : MonoBehaviour
    {
        public static SpawnTower Current { get; set; }

        /// <summary>
        /// Indexed as pool[id][level]; each inner list is used as a stack from its end.
        /// </summary>
        List<List<List<TowerModel>>> pool = new List<List<List<TowerModel>>>();
        Dictionary<int, TowerModel> towerPrototypes = new Dictionary<int, TowerModel>();

        [NonSerialized]
        public List<GameObject> tempList = new List<GameObject>();

        void Awake()
        {
            Current = this;
            pool.Clear();
            for (int i = 0; i < TowerParameter.Instance.GetNumberOfTower(); i++)
            {
                pool.Add(new List<List<TowerModel>>());
                for (int j = 0; j < TowerParameter.Instance.GetNumberOfLevel(); j++)
                {
                    pool[i].Add(new List<TowerModel>());
                }
            }
        }

        TowerModel GetTowerPrototype(int id, int level)
        {
            // The key packs id and level into one int, e.g. id 3 and level 2 give 3002; it stays
            // unique while levels are below 1000.
            int key = id * 1000 + level;
            TowerModel temp = null;

            if (!towerPrototypes.TryGetValue(key, out temp))
            {
                string namePath = GeneralVariable.PrefabName.Instance.GetTowerPrefabName(id, level);

                // The prototype is loaded from Resources by prefab name, instantiated once and
                // kept inactive; Get clones this instance rather than the asset.
                temp = Instantiate(
                   (TowerModel)Resources.Load(namePath, typeof(TowerModel)));
                temp.gameObject.SetActive(false);

                towerPrototypes[key] = temp;
            }

            return temp;
        }

        public TowerModel Get(int id, int level)
        {
            TowerModel item = null;

            // An id or level at or above the parameter counts returns null.
            if (id < TowerParameter.Instance.GetNumberOfTower() && level < TowerParameter.Instance.GetNumberOfLevel())
            {
                if (pool[id][level].Count == 0)
                {
                    item = Instantiate(GetTowerPrototype(id, level));
                    item.gameObject.SetActive(true);

                    // is use for tower pool
                    tempList.Add(item.gameObject);
                }
                else
                {
                    try
                    {
                        int lastIndex = pool[id][level].Count - 1;
                        item = pool[id][level][lastIndex];
                        pool[id][level].RemoveAt(lastIndex);
                        item.gameObject.SetActive(true); // have to set active for tower
                        item.StopAutoDestroy();
                    }
                    catch (Exception e)
                    {
                        // If taking from the pool throws, a new instance is cloned and tracked
                        // instead.
                        item = Instantiate(GetTowerPrototype(id, level));
                        item.gameObject.SetActive(true);

                        // is use for tower pool
                        tempList.Add(item.gameObject);
                    }
                }
            }
            return item;
        }

        public void Push(TowerModel tower, int id, int level)
        {
            tower.gameObject.SetActive(false);
            pool[id][level].Add(tower);
            tower.StartAutoDestroy();
        }

        public void SpawnTowerNow(int id, int level)
        {
            Get(id, level);
        }

        public void Clear()
        {
            pool.Clear();
        }

        public void ReInsertPool()
        {
            foreach(GameObject item in tempList)
            {
                TowerModel tower = item.GetComponent<TowerModel>();
                if (item.activeSelf)
                {
                    // Only active towers are returned; inactive ones have already been pushed.
                    tower.ReturnPool(false);
                }
            }
        }

        public void Reload()
        {
            ReInsertPool();
        }

        internal void Remove(TowerModel tower)
        {
            // Takes the tower out of its id and level list and out of tempList.
            pool[tower.OriginalParameter.id][tower.OriginalParameter.level].Remove(tower);
            tempList.Remove(tower.gameObject);
        }
    }
}
