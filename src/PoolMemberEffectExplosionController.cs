/*
 * Pooled explosion that returns itself to SpawnEffectExplosionController's pool, chosen by its id.
 */
using UnityEngine;

public class PoolMemberEffectExplosionController : MonoBehaviour
{
    public int id;
    public void ReturnPool()
    {
        SingletonMonoBehaviour<SpawnEffectExplosionController>.Instance.Push(this, id);
    }
}
