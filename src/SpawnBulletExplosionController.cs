/*
 * Pools explosion effects by their index in the inspector prefab list. Each index gets a hidden
 * prototype, cloned the first time it is needed. GetExplosion returns the last pooled effect or a
 * new clone, always active, and Push puts an effect back under its id. New clones are recorded in
 * tempList, so ReInsertPool can make the still-active ones call ReturnPool.
 */
using System.Collections.Generic;
using Gameplay;
using UnityEngine;

public class SpawnBulletExplosionController : SingletonMonoBehaviour<SpawnBulletExplosionController>
{
    /// <summary>
    /// The order of this list defines effect ids, and Awake creates one pool list per entry.
    /// </summary>
    public List<BulletExplosionController> effectExplosionsFrefab = new List<BulletExplosionController>();

    // [n][]
    public List<List<BulletExplosionController>> poolEffectExplosion = new List<List<BulletExplosionController>>();

    // [n] active
    public List<GameObject> tempList = new List<GameObject>();

    private Dictionary<int, BulletExplosionController> bulletExplosionPrototype = new Dictionary<int, BulletExplosionController>();

    private void Awake()
    {
        // khởi tạo pool bullets
        poolEffectExplosion.Clear();
        for (int i = 0; i < effectExplosionsFrefab.Count; i++)
        {
            poolEffectExplosion.Add(new List<BulletExplosionController>());
        }
    }

    public BulletExplosionController GetBulletExplosionPrototype(int id)
    {
        BulletExplosionController bulletController = null;
        // Each id's prototype is instantiated once and kept inactive, so later effects are cloned
        // from it rather than from the prefab asset.
        if (!bulletExplosionPrototype.TryGetValue(id, out bulletController))
        {
            // instantiate prototype of explosion with id
            bulletController = Instantiate(effectExplosionsFrefab[id]);
            bulletController.gameObject.SetActive(false);
            bulletExplosionPrototype.Add(id, bulletController);
        }

        return bulletController;
    }

    public GameObject GetExplosion(int id)
    {
        GameObject tempObject = null;
        if (id < poolEffectExplosion.Count)
        {
            // pool hiện đang rỗng
            if (poolEffectExplosion[id].Count == 0)
            {
                tempObject = Instantiate<BulletExplosionController>(GetBulletExplosionPrototype(id)).gameObject;
                tempObject.SetActive(true);
                tempList.Add(tempObject);
            }
            // trường hợp pool có
            else
            {
                // Reuses the effect at the end of the list. Only new clones go into tempList, and
                // an effect is never removed from tempList when it is pooled.
                int lastIndex = poolEffectExplosion[id].Count - 1;
                tempObject = poolEffectExplosion[id][lastIndex].gameObject;
                poolEffectExplosion[id].RemoveAt(lastIndex);
            }
        }
        tempObject.gameObject.SetActive(true); // hiện lại đối tượng vừa spawn ra
        return tempObject;
    }

    public void Push(BulletExplosionController effect)
    {
        // Ids outside the prefab range are ignored. Push neither deactivates the effect nor checks
        // for duplicates, so pushing the same effect twice lists it twice.
        if (effect.id < poolEffectExplosion.Count)
        {
            poolEffectExplosion[effect.id].Add(effect);
        }
        else
        {
            return;
        }
    }

    /// <summary>
    /// evade !=null when change scene
    /// </summary>
    public void ReInsertPool()
    {
        foreach (GameObject tempObject in tempList)
        {
            // Inactive entries are skipped, and only effects still visible are sent back through
            // their own ReturnPool.
            if (tempObject.activeSelf)
            {
                BulletExplosionController effect = tempObject.GetComponent<BulletExplosionController>();
                effect.ReturnPool();
            }
        }
    }

    public void Reload()
    {
        ReInsertPool();
    }
}
