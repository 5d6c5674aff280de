/*
 * A component that lives in an ObjectPool. GetPooledInstance, called on the template, takes an
 * instance from the template's pool (found or made by name). ReturnToPool gives this object back to
 * the pool that holds it, now or after a delay in scaled time.
 */
using MyCustom;

public class PooledObject : CustomMonoBehaviour
{
    public ObjectPool Pool { get; set; }

    public T GetPooledInstance<T>() where T : PooledObject
    {
        return ObjectPool.GetPool(this).GetObject() as T;
    }

    public virtual void ReturnToPool()
    {
        Pool.AddObject(this);
    }

    public void ReturnToPool(float delay)
    {
        CustomInvoke(ReturnToPool, delay);
    }

    protected virtual void OnEnable()
    {
    }
}
