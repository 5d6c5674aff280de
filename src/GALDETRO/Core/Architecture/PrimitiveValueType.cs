/*
 * The four primitive kinds a value can take: integer, float, bool and string.
 */
namespace GALDETRO.Core.Architecture
{
    public enum PrimitiveValueType
    {
        Integer,
        Float,
        Bool,
        String,
    }
}
