/*
 * An object with an Active flag and a OneTimeFixedUpdate callback.
 */
namespace GALDETRO.Core.Architecture
{
    public interface IOneTimeFixedUpdateObject
    {
        bool Active { get; }
        void OneTimeFixedUpdate();
    }
}
