/*
 * Analytics contract: set the current screen name, or send an event with category, action and
 * label strings and a float value.
 */
namespace GALDETRO.Core.PlatformSpecific
{
    public interface IAnalytics
    {
        void SetScreen(string screenName);
        void SendEvent(string category, string action, string label, float value);
    }
}
