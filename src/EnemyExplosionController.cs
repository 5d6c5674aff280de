/*
 * Pooled enemy explosion that hands itself back to SpawnEnemyExplosionController's pool when
 * ReturnPool is called.
 */
using UnityEngine;

public class EnemyExplosionController : MonoBehaviour
{
    public void ReturnPool()
    {
        SingletonMonoBehaviour<SpawnEnemyExplosionController>.Instance.Push(this);
    }
}
