/*
 * Exposes a read-only boost value of any type T.
 */
namespace GALDETRO.Core.Architecture
{
    public interface IBoostComponent<T>
    {
        T BoostValue { get;  }
    }
}
