/*
 * Pooled bullet explosion: ReturnPool hides it and gives it back to SpawnBulletExplosionController
 * under its id (its index in the spawner's prefab list).
 */
using UnityEngine;

public class BulletExplosionController : MonoBehaviour
{
    public int id;

    public void ReturnPool()
    {
        gameObject.SetActive(false);
        SingletonMonoBehaviour<SpawnBulletExplosionController>.Instance.Push(this);
    }
}
