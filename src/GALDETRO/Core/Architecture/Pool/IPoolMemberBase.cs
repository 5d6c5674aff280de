/*
 * A cloneable object with a settable InPool flag.
 */
namespace GALDETRO.Core.Architecture.Pool
{
    public interface IPoolMemberBase<T> : ICloneable<T>
    {
        bool InPool { get; set; }
    }
}
