/*
 * A generic clone contract that returns T, unlike System.ICloneable, which returns object.
 */
namespace GALDETRO.Core.Architecture.Pool
{
    public interface ICloneable<T>
    {
        T Clone();
    }
}
