/*
 * Forwards the daily quest service's QuestsChanged event to a dispatcher whose listeners are set
 * in the inspector. It subscribes in Awake and unsubscribes in OnDestroy, so the service keeps no
 * reference to a destroyed component.
 */
using GALDETRO.Core.Architecture;
using GALDETRO.Core.MainMenu.HelperComponent;
using UnityEngine;

namespace GALDETRO.Core
{
    /// <summary>
    /// Notify events on initializing/refreshing quest data
    /// </summary>
    public class DailyQuestsChangedListener : MonoBehaviour
    {
        #region fields and properties
        /// <summary>
        /// Listeners configured in the inspector; each QuestsChanged notification triggers one
        /// Dispatch.
        /// </summary>
        [SerializeField]
        private OrderedEventDispatcher onDailyQuestsChanged = new OrderedEventDispatcher();
        #endregion

        #region unity methods
        public void Awake()
        {
            Architecture.MonoBehaviourSingleton<ApplicationEntry>.Instance.Service.DailyQuest.QuestsChanged += DailyQuest_QuestsChanged;
        }

        public void OnDestroy()
        {
            Architecture.MonoBehaviourSingleton<ApplicationEntry>.Instance.Service.DailyQuest.QuestsChanged -= DailyQuest_QuestsChanged;
        }
        #endregion

        #region event handlers
        private void DailyQuest_QuestsChanged()
        {
            this.onDailyQuestsChanged.Dispatch();
        }
        #endregion
    }
}
