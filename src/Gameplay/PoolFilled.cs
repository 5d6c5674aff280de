/*
 * Pools BuildTowerFilled objects, with the serialized prototype itself as the first pooled item.
 * Get hands out the last pooled object, cloning the prototype under this transform when the pool
 * is empty. Push parks an object off screen and deactivates it. inActiveList records each object
 * the pool has produced, so Reload can push back any that are not currently in the pool.
 */
using Gameplay;
using System.Collections.Generic;
using UnityEngine;

namespace Gameplay
{
    public class PoolFilled : SingletonMonoBehaviour<PoolFilled>
    {
        public static PoolFilled Current { get; set; }

        public BuildTowerFilled builTowerFilled;  // prototype
        public List<BuildTowerFilled> pool = new List<BuildTowerFilled>();
        /// <summary>
        /// Off-screen parking spot for pooled objects.
        /// </summary>
        private Vector3 inactivePosition = new Vector3(-2000, 0, 0);

        public List<GameObject> inActiveList= new List<GameObject>();

        void Awake ()
        {
            Current = this;
            Init();
        }

        void Init()
        {
            pool.Clear();

            builTowerFilled.transform.position = inactivePosition;
            pool.Add(builTowerFilled);
            if (!inActiveList.Contains(builTowerFilled.gameObject))
            {
                inActiveList.Add(builTowerFilled.gameObject);
            }
        }
        public BuildTowerFilled Get()
        {
            if (pool.Count == 0)
            {
                GameObject tower = Instantiate(builTowerFilled.gameObject);
                tower.transform.SetParent(transform);
                pool.Add(tower.GetComponent<BuildTowerFilled>());
                if (!inActiveList.Contains(tower))
                {
                    inActiveList.Add(tower);
                }
            }

            // Takes the last element, so the pool works as a stack and the most recently pushed
            // object is reused first.
            BuildTowerFilled currentTower = pool[pool.Count - 1];
            currentTower.gameObject.SetActive(true);
            pool.Remove(currentTower);
            return currentTower;
        }

        public void Push(BuildTowerFilled item)
        {
            item.transform.position = inactivePosition;
            item.gameObject.SetActive(false);
            pool.Add(item);
        }

        public void Reload()
        {
            foreach(GameObject _item in inActiveList)
            {
                BuildTowerFilled _tower = _item.GetComponent<BuildTowerFilled>();
                if (_item && !pool.Contains(_tower))
                {
                    Push(_tower);
                }
            }
        }
    }
}
