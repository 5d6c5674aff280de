/*
 * Pool for special weapon explosion effects. Get checks that a prefab exists for weaponId. It then
 * reuses the last pushed object of that prefab or instantiates it, and reparents the result under this
 * spawner. Members return through Push.
 */
using System.Collections.Generic;
using UnityEngine;
// effect nổ của weapon mặt Đất / trên không / đạn pháo ...
public class SpawnSpecialWeaponEffectController : SingletonMonoBehaviour<SpawnSpecialWeaponEffectController>
{
    public List<PoolMemberSpecialWeaponEffectController> effectExplosionsFrefab = new List<PoolMemberSpecialWeaponEffectController>();
    public List<PoolMemberSpecialWeaponEffectController> poolEffectExplosion = new List<PoolMemberSpecialWeaponEffectController>();

    public GameObject Get(int weaponId)
    {
        GameObject returnVal = null;
        // An id past the end of the prefab list logs an error and returns null, so callers must
        // handle null.
        if (weaponId >= effectExplosionsFrefab.Count)
        {
            Debug.LogError("Chua keo frefab!");
            return null;
        }

        if (effectExplosionsFrefab.Count > 0)
        {
            // Reused objects are clones of this weapon's prefab, taken from the end of the list, newest first.
            int t = poolEffectExplosion.FindLastIndex(e => e.name == effectExplosionsFrefab[weaponId].name + "(Clone)");
            if (t < 0)
            {

                returnVal = Instantiate(effectExplosionsFrefab[weaponId].gameObject);
                returnVal.transform.eulerAngles = effectExplosionsFrefab[weaponId].transform.eulerAngles;
            }
            else
            {

                returnVal = poolEffectExplosion[t].gameObject;
                poolEffectExplosion.RemoveAt(t);
                returnVal.SetActive(true);
            }
            returnVal.gameObject.transform.parent = transform;
           
        }
        else
        {
            Debug.LogError("Need add prefabs for pool!");
        }

        return returnVal;
    }

    public void Push(PoolMemberSpecialWeaponEffectController effect)
    {
        poolEffectExplosion.Add(effect);
    }
}
