/*
 * Spawns visual effects by key from an object pool. The first request for a key loads
 * "Effects/<key>" from Resources and caches one instantiated copy as the pool template. Each later
 * call takes a pooled instance of that template and activates it.
 */
using System.Collections.Generic;
using UnityEngine;

public class EffectSpawner : SingletonMonoBehaviour<EffectSpawner>
{

    Dictionary<EffectKey, EffectsController> effectsDictionary = new Dictionary<EffectKey, EffectsController>();

    public EffectsController Spawn(EffectKey effectKey)
    {
        try
        {
            EffectsController prefab = GetPrefab(effectKey);
            EffectsController instance = prefab.GetPooledInstance<EffectsController>();
            instance.gameObject.SetActive(true);
            return instance;
        }
        catch (System.Exception)
        {
            Debug.LogError("Error " + effectKey);
            // The error is logged with the key and then rethrown, so callers still see the
            // failure. A key with no prefab under Resources fails inside the try.
            throw;
        }
    }

    public EffectsController Spawn(EffectKey effectKey, Vector3 position, Quaternion rotation = new Quaternion())
    {
        EffectsController instance = Spawn(effectKey);
        instance.transform.position = position;
        instance.transform.rotation = rotation;
        return instance;
    }

    private EffectsController GetPrefab(EffectKey effectKey)
    {
        EffectsController prefab = null;

        if (!effectsDictionary.TryGetValue(effectKey, out prefab))
        {
            string prefabPath = "Effects/" + effectKey;
            // The cached value is a scene copy of the loaded asset, not the asset itself, and it
            // is made only once per key.
            prefab = Instantiate<EffectsController>(Resources.Load<EffectsController>(prefabPath));
            effectsDictionary.Add(effectKey, prefab);
        }
        return prefab;
    }
}
