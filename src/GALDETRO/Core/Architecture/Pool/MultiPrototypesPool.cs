/*
 * One Pool<T> per prototype. A prototype gets its pool on PushPrototype, or on the first
 * TakeInstanceByPrototype, which hands out a free or new instance of that prototype. Instances go
 * back to their own prototype's pool through their Pool.
 */
using System.Collections.Generic;

namespace GALDETRO.Core.Architecture.Pool
{
    public class MultiPrototypesPool<T> where T : class, IPoolMember<T>
    {
        private readonly Dictionary<T, Pool<T>> pools = new Dictionary<T, Pool<T>>();

        public void PushPrototype<U>(U prototype) where U : T
        {
            if (!pools.ContainsKey(prototype))
            {
                var pool = new Pool<T>();
                pool.PushPrototype(prototype);
                pools.Add(prototype, pool);
            }
        }

        public T TakeInstanceByPrototype<U>(U prototype) where U : T
        {
            PushPrototype(prototype);
            return pools[prototype].TakeInstance(true);
        }
    }
}
