/*
 * An object whose timeline position is a float that can be read and written.
 */
namespace GALDETRO.Core.Architecture
{
    public interface ITimelineAnimationObject
    {
        float CurrentPosition { get; set; }
    }
}
