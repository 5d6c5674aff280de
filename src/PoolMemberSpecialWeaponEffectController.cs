/*
 * Pooled special weapon effect that pushes itself back to SpawnSpecialWeaponEffectController, and
 * does so every frame while GameData's restart flag is set.
 */
using UnityEngine;
using Gameplay;
public class PoolMemberSpecialWeaponEffectController : MonoBehaviour
{
    public void ReturnPool()
    {
        SingletonMonoBehaviour<SpawnSpecialWeaponEffectController>.Instance.Push(this);
    }
    private void Update()
    {
        if (GameData.Instance.isRestart)
        {
            ReturnPool();
        }
    }
}
