/*
 * An id allocator that is seeded with an id array, hands out new ids and takes freed ones back.
 */
namespace GALDETRO.Core.Architecture.Helper
{
    public interface IIdsService
    {
        void Initialize(int[] ids);
        void FreeId(int Id);
        int GetNewId();
    }
}
