/*
 * Creates the shared multi-prototype pool in Awake and publishes it through the static Current.
 * Members return themselves with TryReturnToPool, which does nothing if they have no Pool.
 */
using GALDETRO.Core.Architecture;
using GALDETRO.Core.Architecture.Pool;
using UnityEngine;

namespace Gameplay
{
    public class GeneralObjectPool : MonoBehaviour
    {
        private Pool pool;
        public static MultiPrototypesPool<GeneralPoolMember> Current { get; private set; }

        public void Awake()
        {
            pool = new Pool();
            GeneralObjectPool.Current = pool;
        }

        public class Pool : MultiPrototypesPool<GeneralPoolMember>
        {
        }
    }

    public class GeneralPoolMember : MultiPrototypesPoolMemeberMonoBehavior<GeneralPoolMember>
    {
        public void TryReturnToPool()
        {
            if (Pool != null)
            {
                Pool.PushInstance(this);
            }
        }
    }
}
