/*
 * Spacing modes: length, fixed or percent.
 */
namespace Spine
{
    public enum SpacingMode
    {
        Length, Fixed, Percent
    }
}
