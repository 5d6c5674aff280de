/*
 * Holds a Data value of type T that can be read and written, along with a SaveData call.
 */
namespace GALDETRO.Core.Architecture.WritableData
{
    public interface IWritableData<T>
    {
        T Data { get; set; }
        void SaveData();
    }
}
