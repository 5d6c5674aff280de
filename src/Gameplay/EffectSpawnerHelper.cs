/*
 * Spawns a keyed effect through the EffectSpawner singleton, points it at a target object and
 * plays it, optionally on enable. It can also stop the last spawned effect, optionally on disable.
 */
using Gameplay;
using UnityEngine;

namespace Gameplay
{
    public class EffectSpawnerHelper : MonoBehaviour
    {
        [SerializeField] private EffectKey effectKey;

        [SerializeField] private GameObject target;

        [SerializeField] [Header("Auto")] private bool autoSpawnAtEnable;

        [SerializeField] private bool autoStopAtDisable;

        private EffectsController effect;

        public void OnEnable()
        {
            if (autoSpawnAtEnable)
            {
                Spawn();
            }
        }

        public void OnDisable()
        {
            if (autoStopAtDisable)
            {
                TryStop();
            }
        }

        public void Spawn()
        {
            // EffectKey.None means no effect, so nothing spawns and effect keeps whatever it held
            // before.
            if (!effectKey.Equals(EffectKey.None))
            {
                effect = SingletonMonoBehaviour<EffectSpawner>.Instance.Spawn(effectKey);
                effect.target = target;
                effect.Play();
            }
        }

        public void TryStop()
        {
            if (effect != null)
            {
                effect.Stop();
            }
        }
        
        /// <summary>
        /// Unity calls Reset when the component is added or reset in the editor, which makes the
        /// target default to this object.
        /// </summary>
        public void Reset()
        {
            target = gameObject;
        }
    }
}
