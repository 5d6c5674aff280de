/*
 * Shows the daily quest service's current quests and their completed and total counts. A claim
 * only pays the reward and redraws the panel; unlike achievements, it does not change quest
 * progression.
 */
using GALDETRO.Core.MainMenu.HelperComponent;
using UnityEngine;

namespace GALDETRO.Core.MainMenu.HelperComponent
{
    /// <summary>
    /// UI for dailt quest
    /// </summary>
    public class DailyQuestsViewPanel : QuestsViewPanelController
    {
        #region QuestsViewPanelController
        protected override IQuest[] GetQuests()
        {
            return Architecture.MonoBehaviourSingleton<ApplicationEntry>.Instance.Service.DailyQuest.CurrentQuests;
        }

        /// <summary>
        /// The reward flag and save inside ClaimReward are the only state change; Refresh then
        /// redraws the quest's button in its claimed state.
        /// </summary>
        protected override void QuestListView_PlayerClaimReward(IQuest quest, int idInListView)
        {
            ClaimReward(quest);

            Refresh();
        }

        protected override int CompletedQuestsCount { get { return Architecture.MonoBehaviourSingleton<ApplicationEntry>.Instance.Service.DailyQuest.CurrentCompletedQuestsCount; } }
        protected override int TotalQuestsCount { get { return Architecture.MonoBehaviourSingleton<ApplicationEntry>.Instance.Service.DailyQuest.CurrentTotalQuestsCount; } }
        #endregion
    }
}
