/*
 * A pool that its members give themselves back to with PushInstance.
 */
namespace GALDETRO.Core.Architecture.Pool
{
    public interface IPool<T>
    {
        void PushInstance(T instance);
    }
}
