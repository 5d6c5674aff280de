/*
 * A value that supplies its own key of type T.
 */
namespace GALDETRO.Core.Architecture.Helper
{
    public interface IDictionaryValue<T>
    {
        T DictionaryKey { get; }
    }
}
