/*
 * SaveCurrentState takes a snapshot, and ResetToLastSavedState returns the object to the latest
 * snapshot.
 */
namespace GALDETRO.Core.Architecture.Pool
{
    public interface IResetableObject
    {
        void SaveCurrentState();
        void ResetToLastSavedState();
    }
}
