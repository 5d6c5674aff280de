// Stand-in for the native notification service (local notifications): logs what it is asked to schedule or cancel.
using GALDETRO.Core.PlatformSpecific;
using UnityEngine;

namespace Platform
{
    public class NativeNotificationService : INativeNotification
    {
        public void Schedule(string title, string message, float time, string tag)
        {
            Debug.Log(string.Format("[Notification] scheduled in {0} s ({1}): {2} - {3}", time, tag, title, message));
        }

        public void CancelAllPendingNotifications()
        {
            Debug.Log("[Notification] all pending cancelled");
        }
    }
}
