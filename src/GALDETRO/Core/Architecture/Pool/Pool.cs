/*
 * Keeps clones of one prototype for reuse. TakeInstance hands out a free instance, or clones the
 * prototype when none is free and createIfEmpty is set (null otherwise); the instance learns its
 * pool and is marked out of it. PushInstance takes an instance back once, however often it is
 * pushed. Activating and deactivating instances is left to the caller and the member.
 */
using System.Collections.Generic;

namespace GALDETRO.Core.Architecture.Pool
{
    public class Pool<T> : IPool<T> where T : class, IPoolMember<T>
    {
        private T prototype;
        private readonly Stack<T> freeInstances = new Stack<T>();

        public void PushPrototype(T prototype)
        {
            this.prototype = prototype;
        }

        public T TakeInstance(bool createIfEmpty)
        {
            T instance;
            if (freeInstances.Count > 0)
            {
                instance = freeInstances.Pop();
            }
            else if (createIfEmpty)
            {
                instance = prototype.Clone();
                instance.Pool = this;
            }
            else
            {
                return null;
            }
            instance.InPool = false;
            return instance;
        }

        public void PushInstance(T instance)
        {
            if (instance.InPool)
            {
                return;
            }
            instance.InPool = true;
            freeInstances.Push(instance);
        }
    }
}
