/*
 * Measures real time between StartEvent and FinishEvent and sends it as an analytics event
 * labelled Seconds or Minutes. Optional flags start the measure on Awake and send it on destroy.
 */
using GALDETRO.Core.PlatformSpecific;
using UnityEngine;

namespace GALDETRO.Core.HelperComponent
{
    /// <summary>
    /// Analytics time measure.
    /// </summary>
    public class AnalyticsTimeMeasure : MonoBehaviour
    {
        [SerializeField]
        private string category;

        [SerializeField]
        private string action;

        [SerializeField]
        private bool inMinute;

        [SerializeField, Header("Auto events")]
        private bool startAtAwake;

        [SerializeField]
        private bool finishAtDestroy;

        float startTime;
        bool started;

        #region MonoBehaviour methods
        public void Awake()
        {
            if (startAtAwake)
            {
                StartEvent();
            }
        }

        public void OnDestroy()
        {
            // The started check keeps a measure already finished by hand from being sent a second
            // time.
            if (finishAtDestroy && started)
            {
                FinishEvent();
            }
        }
        #endregion

        /// <summary>
        /// Starts the event.
        /// </summary>
        public void StartEvent()
        {
            started = true;
            // realtimeSinceStartup keeps counting while timeScale is zero, so pauses are included
            // in the measure.
            startTime = Time.realtimeSinceStartup;
        }

        /// <summary>
        /// Finishs the event.
        /// </summary>
        public void FinishEvent()
        {
            started = false;
            float timeSpan = Time.realtimeSinceStartup - startTime;
            // For 90 elapsed seconds, this sends 1.5 labelled Minutes when inMinute is set, or
            // otherwise 90 labelled Seconds.
            PlatformSpecificServicesProvider.Services.Analytics.SendEvent(category, action, inMinute ? "Minutes" : "Seconds", inMinute ? timeSpan / 60f : timeSpan);
        }
    }
}
