/*
 * When SendAnalyticsEvent is called, for example from a UI event, sends one analytics event built
 * from the category, action, label and value set in the inspector. No field is checked before
 * sending.
 */
using GALDETRO.Core.PlatformSpecific;
using UnityEngine;

namespace GALDETRO.Core.HelperComponent
{
    /// <summary>
    /// Analytics set event.
    /// </summary>
    public class AnalyticsSetEvent : MonoBehaviour
    {
        [SerializeField]
        private string category;

        [SerializeField]
        private string action;

        [SerializeField]
        private string label;

        [SerializeField]
        private float value;

        #region AnalyticsSetEvent method
        /// <summary>
        /// Sends the analytics event.
        /// </summary>
        public void SendAnalyticsEvent()
        {
            PlatformSpecificServicesProvider.Services.Analytics.SendEvent(category, action, label, value);
        }
        #endregion
    }
}
