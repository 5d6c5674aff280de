/*
 * Adds a settable pool reference; ICloneable<T> already comes through IPoolMemberBase<T>, so
 * listing it again adds no members.
 */
namespace GALDETRO.Core.Architecture.Pool
{
    public interface IPoolMember<T> : IPoolMemberBase<T>, ICloneable<T>
    {
        IPool<T> Pool { get; set; }
    }
}
