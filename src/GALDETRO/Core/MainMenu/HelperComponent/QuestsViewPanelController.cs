/*
 * Base panel for quest lists. SetContent draws the quest list and a "completed/total" label from
 * four members that subclasses supply. Claim events from the list view go to the subclass handler,
 * which normally calls ClaimReward and then Refresh.
 */
using GALDETRO.Core.Architecture.UI;
using UnityEngine;
using Middle;
using GALDETRO.Core;

namespace GALDETRO.Core.MainMenu.HelperComponent
{
    /// <summary>
    /// View panel for quest.
    /// </summary>
    public abstract class QuestsViewPanelController : ContentSetter
    {
        #region fields and property
        [SerializeField]
        private QuestListView questListView;

        [Space()]
        [SerializeField]
        private UILabel statisticalLabel;

        [SerializeField]
        private string statisticalTextFormat = "COMPLETED {0}/{1}";
        #endregion

        #region abstract methods
        protected abstract void QuestListView_PlayerClaimReward(IQuest quest, int idInListView);
        protected abstract IQuest[] GetQuests();
        protected abstract int TotalQuestsCount { get; }
        protected abstract int CompletedQuestsCount { get; }
        #endregion

        #region unity method
        /// <summary>
        /// The claim handler is attached in Start, so claims raised before Start are not forwarded.
        /// </summary>
        public void Start()
        {
            this.questListView.PlayerClaimReward += this.QuestListView_PlayerClaimReward;
        }
        #endregion

        #region ContentSetter
        protected override void SetContent()
        {
            this.questListView.ViewQuestsList(this.GetQuests());
            this.statisticalLabel.text = string.Format(this.statisticalTextFormat, this.CompletedQuestsCount, this.TotalQuestsCount);
        }
        #endregion

        #region methods
        /// <summary>
        /// The flag is set before SaveData so the saved quest is already marked as rewarded. The
        /// quest's Reward is added to the diamond total.
        /// </summary>
        protected void ClaimReward(IQuest quest)
        {
            quest.RewardedFlag = true;
            quest.SaveData();

            Config.Instance.NumberDiamond += quest.Reward;
        }
        #endregion
    }
}
