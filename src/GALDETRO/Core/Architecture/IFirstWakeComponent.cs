/*
 * A component with a FirstAwake step and a settable Awoke flag.
 */
namespace GALDETRO.Core.Architecture
{
    public interface IFirstWakeComponent
    {
        void FirstAwake();
        bool Awoke { get; set; }
    }
}
