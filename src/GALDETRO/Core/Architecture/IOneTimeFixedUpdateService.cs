/*
 * A service that one-time fixed-update objects are added to and removed from, one at a time.
 */
namespace GALDETRO.Core.Architecture
{
    public interface IOneTimeFixedUpdateService
    {
        void AddFixedUpdateObject(IOneTimeFixedUpdateObject fixedUpdateObject);
        void RemoveFixedUpdateObject(IOneTimeFixedUpdateObject fixedUpdateObject);
    }
}
