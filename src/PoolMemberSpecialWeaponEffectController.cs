/*
 * Pooled special weapon effect that hides and pushes itself back to SpawnSpecialWeaponEffectController,
 * once when its time is up or when a restart finds it still shown.
 */
using UnityEngine;
using Gameplay;
public class PoolMemberSpecialWeaponEffectController : MonoBehaviour
{
    public void ReturnPool()
    {
        if (!gameObject.activeSelf) return;
        gameObject.SetActive(false);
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
