/*
 * Schedules tagged native notifications and cancels all pending ones.
 */
namespace GALDETRO.Core.PlatformSpecific
{
    public interface INativeNotification
    {
        void Schedule(string title, string message, float time, string tag);
        void CancelAllPendingNotifications();
    }
}
