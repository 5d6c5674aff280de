/*
 * On Awake, rolls the player's daily bonus progress over when a refresh is due. If today's reward
 * is still unclaimed, it fires onShouldShowPanel. The refresh comes before the Rewarded check, so
 * the check sees the new day's state.
 */
namespace MainMenu
{
    using GALDETRO.Core;
    using GALDETRO.Core.PlayerData;
    using GALDETRO.Core.Architecture;
    using UnityEngine;

    public class DailyBonusInvoker : MonoBehaviour
    {
        [SerializeField]
        private OrderedEventDispatcher onShouldShowPanel;

        public void Awake()
        {
            CheckAndInvoke();
        }

        private void CheckAndInvoke()
        {
            var progressData = PlayerDataManager.Instance.DailyBonusProgress.Data;
            if (progressData.ShouldRefresh)
            {
                progressData.Refresh();
            }

            if (!progressData.Rewarded)
            {
                onShouldShowPanel.Dispatch();
            }
        }
    }
}
