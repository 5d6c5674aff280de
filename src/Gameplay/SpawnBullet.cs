/*
 * Pools tower bullets so they are reused rather than destroyed. Regular bullets live in lists
 * indexed by tower id and level, and each is cloned from a hidden prototype loaded lazily from
 * Resources. Extend bullets such as the freeze arrow have a separate pool keyed by type and are
 * cloned from inspector prefabs. Get and SpawnExtendBullet hand out the last pooled bullet or a
 * new clone, while Push and PushExtendBullet take bullets back. Newly created bullets are tracked
 * in activeBulletList, so ReInsertPool can send the still-active ones back through their own
 * ReturnPool.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using GeneralVariable;
using Parameter;
using UnityEngine;

namespace Gameplay
{
    public class SpawnBullet : MonoBehaviour
    {
        /// <summary>
        /// Assigned in Awake, so the last SpawnBullet to awaken is the one every caller reaches
        /// through this property.
        /// </summary>
        public static SpawnBullet Current { get; set; }
        [SerializeField] private ExtendBulletKeyValue[] extendBulletsKeyPrefab;

        // [m tower][n lv]
        List<List<List<BulletModel>>> pool = new List<List<List<BulletModel>>>();

        // to store the active bullets
        [System.NonSerialized]
        public List<GameObject> activeBulletList = new List<GameObject>();

        // extend bullet pool
        Dictionary<ExtendBulletType, List<BulletModel>> poolExtendBullet = new Dictionary<ExtendBulletType, List<BulletModel>>();

        /// <summary>
        /// Holds one inactive instance per tower id and level, keyed by id * 1000 + level, used
        /// only as the source for new clones.
        /// </summary>
        private Dictionary<int, BulletModel> bulletPrototypes = new Dictionary<int, BulletModel>();

        private void Awake()
        {
            Current = this;
            ResetPool();
        }

        /// <summary>
        /// Builds one empty list for every tower and level count reported by TowerParameter, so
        /// pool[id][level] exists for every id and level that Get accepts.
        /// </summary>
        private void ResetPool()
        {
            pool.Clear();
            // khởi tạo pool bullets
            for (int i = 0; i < TowerParameter.Instance.GetNumberOfTower(); i++)
            {
                pool.Add(new List<List<BulletModel>>()); // they are in towers

                for (int j = 0; j < TowerParameter.Instance.GetNumberOfLevel(); j++)
                {
                    pool[i].Add(new List<BulletModel>()); // one list per level
                }
            }
        }

        private BulletModel GetBulletPrototype(int id, int level)
        {
            // Packs id and level into one key: for example, id 3 and level 2 give 3002. Keys stay
            // distinct as long as level is below 1000.
            var index = id * 1000 + level;

            BulletModel bulletInstance = null;
            // lazy by create prefab
            if (!bulletPrototypes.TryGetValue(index, out bulletInstance))
            {
                string nameBulletPrefab = PrefabName.Instance.GetBulletPrefabName(id, level);
                // load prefab bullet with id , level
                bulletInstance = Instantiate(Resources.Load<BulletModel>(nameBulletPrefab));
                // disable prototype when first initialize
                bulletInstance.gameObject.SetActive(false);
                bulletPrototypes[index] = bulletInstance;
            }

            return bulletInstance;
        }

        // get bullets from pool
        /// <summary>
        /// Get a bullet from the pool. If the pool is empty, it will spawn a new bullet
        /// </summary>
        /// <param name="id">Tower id</param>
        /// <param name="level">The level of the bullet you want to get.</param>
        /// <returns>
        /// The bullet that is being returned.
        /// </returns>
        public BulletModel Get(int id, int level)
        {
            BulletModel bullet = null;
            if (id < TowerParameter.Instance.GetNumberOfTower()
                && level < TowerParameter.Instance.GetNumberOfLevel())
            {
                // pool empty
                if (pool[id][level].Count == 0)
                {
                    // Clones the inactive prototype and then activates the clone; setting isInit
                    // to false marks it as not yet initialized.
                    bullet = Instantiate(GetBulletPrototype(id, level));
                    bullet.gameObject.SetActive(true);
                    bullet.isInit = false;
                    // add active bullet list
                    activeBulletList.Add(bullet.gameObject);
                }
                // pool is not empty
                else
                {
                    // Takes the bullet at the end of the list, so RemoveAt does not shift the
                    // other entries. The reused bullet is not reactivated here, but it joins
                    // activeBulletList again.
                    int count = pool[id][level].Count - 1;
                    bullet = pool[id][level][count];
                    pool[id][level].RemoveAt(count);
                    bullet.StopAutoDestroy();
                    activeBulletList.Add(bullet.gameObject);
                }
            }
            // Marks the bullet as handed out; IEPushBullet sets the flag back to true once the
            // bullet is pooled.
            bullet.inPool = false;
            return bullet;
        }

        /// <summary>
        /// It pushes the bullet into the pool
        /// </summary>
        /// <param name="bullet">Bullet to be pushed into the pool</param>
        /// <param name="id">Tower id</param>
        /// <param name="level">The level of the bullet to be pushed.</param>
        public void Push(BulletModel bullet, int id, int level)
        {
            // Runs as a coroutine on this spawner, so the bullet reaches the pool only after the
            // delay in IEPushBullet.
            StartCoroutine(IEPushBullet(bullet, id, level));
        }

        /// <summary>
        /// This function is used to push the bullet into the pool and remove it from the list
        /// </summary>
        /// <param name="bullet">The bullet that is being pushed into the pool</param>
        /// <param name="key">The ExtendBulletType of the bullet</param>
        public void PushExtendBullet(BulletModel bullet, ExtendBulletType key)
        {
            // Kills DOTween tweens on the bullet's transform before deactivating it, so a running
            // move cannot keep acting on a pooled object. Unlike Push, this returns the bullet at
            // once. The key must already be in poolExtendBullet, which SpawnExtendBullet
            // guarantees for bullets it created.
            bullet.transform.DOKill();
            bullet.gameObject.SetActive(false);
            poolExtendBullet[key].Add(bullet);
            activeBulletList.Remove(bullet.gameObject);
        }

        /// <summary>
        /// handling 0.5 delay time and after that push in the pool
        /// </summary>
        /// <param name="bullet">bullet</param>
        /// <param name="id">id</param>
        /// <param name="level">level</param>
        /// <returns></returns>
        public IEnumerator IEPushBullet(BulletModel bullet, int id, int level)
        {
            // The bullet is hidden at once but joins the list only after 0.5 seconds, so Get
            // cannot hand it out again during that window.
            bullet.gameObject.SetActive(false);
            yield return new WaitForSeconds(0.5f);
            pool[id][level].Add(bullet);
            activeBulletList.Remove(bullet.gameObject);
            bullet.inPool = true;
        }

        ///<summary>
        /// clear the pool
        ///</summary>
        public void Clear()
        {
            // Removes the per-tower lists themselves, not just the bullets in them; only
            // ResetPool, called from Awake, rebuilds them.
            pool.Clear();
        }

        public void Remove(BulletModel bullet)
        {
            // Finds the list through the bullet's own id and level fields; List.Remove leaves the
            // list unchanged if the bullet is not in it.
            pool[bullet.id][bullet.level].Remove(bullet);
            activeBulletList.Remove(bullet.gameObject);
        }
        /// <summary>
        /// it will push all bullet active in to pool( evade !=null when change scene)
        /// </summary>
        public void ReInsertPool()
        {
            // insert all bullet back to pool
            foreach (var activeBulletObj in activeBulletList.ToArray())
            {
                // Skips inactive entries, such as bullets already hidden by IEPushBullet and still
                // waiting out its delay.
                if (activeBulletObj.activeSelf)
                {
                    BulletModel bullet = activeBulletObj.GetComponent<BulletModel>();
                    bullet.ReturnPool();
                }
            }
        }
        /// <summary>
        /// Reload all bullet in to pool
        /// </summary>
        public void Reload()
        {
            ReInsertPool();
        }

        private BulletModel GetPrefabByKey(ExtendBulletType key)
        {
            BulletModel val = null;
            // Scans the whole array without stopping, so if a key appears twice the last entry
            // wins; the result is null when the key is absent.
            foreach (var item in extendBulletsKeyPrefab)
            {
                if (item.extendBulletType.Equals(key))
                {
                    val = item.pooledExtendBullet;
                }
            }
            return val;
        }

        public BulletModel SpawnExtendBullet(ExtendBulletType key)
        {
            List<BulletModel> bulletPool = null;
            // Creates the list for a key on its first use, which later PushExtendBullet calls for
            // that key depend on.
            if (!poolExtendBullet.ContainsKey(key))
            {
                bulletPool = new List<BulletModel>();
                poolExtendBullet.Add(key, bulletPool);
            }
            else
            {
                bulletPool = poolExtendBullet[key];
            }

            BulletModel bullet = null;

            // pool empty
            if (bulletPool.Count == 0)
            {
                // Clones the inspector prefab directly. Unlike Get, there is no hidden prototype
                // and no explicit SetActive, so the clone keeps the prefab's active state.
                bullet = Instantiate(GetPrefabByKey(key).gameObject).GetComponent<BulletModel>();
                bullet.isInit = false;
                // add active bullet list
                activeBulletList.Add(bullet.gameObject);
            }
            // pool is not empty
            else
            {
                int count = bulletPool.Count - 1;
                bullet = bulletPool[count];
                bulletPool.RemoveAt(count);
                bullet.StopAutoDestroy();
                activeBulletList.Add(bullet.gameObject);
            }

            bullet.inPool = false;
            return bullet;
        }
    }

    /// <summary>
    /// Inspector pair that maps an extend-bullet type to the prefab its bullets are cloned from.
    /// </summary>
    [System.Serializable]
    public class ExtendBulletKeyValue
    {
        public ExtendBulletType extendBulletType;
        public BulletModel pooledExtendBullet;
    }
}
