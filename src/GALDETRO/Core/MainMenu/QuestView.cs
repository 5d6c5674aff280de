/*
 * A single quest row: it shows name, progress and reward, and exactly one of three state buttons.
 * It also raises a claim event with the quest and row index last given to SetContent. The quest
 * view list reuses rows, so SetContent overwrites all visible state each time.
 */
using UnityEngine;

namespace GALDETRO.Core.MainMenu
{
    /// <summary>
    /// UI item in quest
    /// </summary>
    public class QuestView : MonoBehaviour
    {
        #region events
        public event PlayerClaimRewardHandler PlayerClaimReward;
        #endregion

        #region fields and properties
        [SerializeField]
        private UILabel textName;

        [SerializeField]
        private UILabel textDescription;

        [SerializeField]
        private UILabel textRewardValue;

        [Header("Button")]
        [SerializeField]
        private GameObject buttonNotCompleted;

        [SerializeField]
        private GameObject buttonCompleted;

        [SerializeField]
        private GameObject buttonClaimed;

        /// <summary>
        /// Stored by SetContent so ClaimReward can report which quest and row were clicked; these
        /// stay null and 0 until SetContent runs.
        /// </summary>
        private IQuest currentQuest;
        private int currentIdInListView;
        [SerializeField]
        private string progressColor = "#00ffffff";
        #endregion

        #region methods
        public void SetContent(IQuest quest, int idInListView)
        {
            this.currentQuest = quest;
            this.currentIdInListView = idInListView;

            this.textName.text = quest.QuestName;
            this.textDescription.text = quest.GetProgressDescription(this.progressColor);
            this.textRewardValue.text = string.Format("x{0}", quest.Reward);

            // All three buttons are hidden first so a reused row never keeps the previous quest's
            // button.
            this.buttonClaimed.gameObject.SetActive(false);
            this.buttonCompleted.gameObject.SetActive(false);
            this.buttonNotCompleted.gameObject.SetActive(false);

            // Not completed shows the not-completed button. Completed and rewarded shows the
            // claimed button. Completed and not rewarded shows the completed button.
            if (quest.Completed)
            {
                if (quest.RewardedFlag)
                {
                    this.buttonClaimed.gameObject.SetActive(true);
                }
                else
                {
                    this.buttonCompleted.gameObject.SetActive(true);
                }
            }
            else
            {
                this.buttonNotCompleted.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Raises the claim for the quest last set, and does nothing when no one is subscribed.
        /// </summary>
        public void ClaimReward()
        {
            if (this.PlayerClaimReward != null)
            {
                this.PlayerClaimReward(this.currentQuest, this.currentIdInListView);
            }
        }
        #endregion
    }
}
