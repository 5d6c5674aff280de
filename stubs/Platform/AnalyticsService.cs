// Stand-in for the analytics service (screen views and events): logs what it is sent.
using GALDETRO.Core.PlatformSpecific;
using UnityEngine;

namespace Platform
{
    public class AnalyticsService : IAnalytics
    {
        public void SetScreen(string screenName)
        {
            Debug.Log("[Analytics] screen: " + screenName);
        }

        public void SendEvent(string category, string action, string label, float value)
        {
            Debug.Log(string.Format("[Analytics] event: {0} / {1} / {2} / {3}", category, action, label, value));
        }
    }
}
