/*
 * A component that a MultiPrototypesPool hands out: it clones its whole GameObject and keeps the
 * pool it came from and whether it is back in it.
 */
using UnityEngine;

namespace GALDETRO.Core.Architecture.Pool
{
    public abstract class MultiPrototypesPoolMemeberMonoBehavior<T> : MonoBehaviour, IPoolMember<T>
        where T : MultiPrototypesPoolMemeberMonoBehavior<T>
    {
        public bool InPool { get; set; }

        public IPool<T> Pool { get; set; }

        public T Clone()
        {
            return Instantiate((T)this);
        }
    }
}
