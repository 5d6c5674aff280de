/*
 * Reports screenName to the analytics service when the object wakes. It also keeps that name in a
 * static field shared by all instances, which is cleared when any instance is destroyed.
 */
using GALDETRO.Core.PlatformSpecific;
using UnityEngine;

namespace GALDETRO.Core.HelperComponent
{
    /// <summary>
    /// Analytics set screen name.
    /// </summary>
    public class AnalyticsSetScreen : MonoBehaviour
    {
        [SerializeField]
        string screenName;

        static string lastScreen = null;

        #region MonoBehaviour methods
        public void Awake()
        {
            PlatformSpecificServicesProvider.Services.Analytics.SetScreen(screenName);
            lastScreen = screenName;
        }

        public void OnDestroy()
        {
            // Clears the shared value even if a later instance has set it since.
            lastScreen = null;
        }
        #endregion
    }
}
