/*
 * Displays an array of quests by reusing a growing pool of QuestView items and forwards their
 * claim clicks as one event. The pool is only ever extended: the template view itself becomes the
 * first item, and later items are clones. Items beyond the current quest count are hidden, not
 * destroyed. After each redraw the inspector-configured dispatcher fires.
 */
using System.Collections.Generic;
using GALDETRO.Core.Architecture;
using UnityEngine;

namespace GALDETRO.Core.MainMenu
{
    /// <summary>
    /// View list of quest
    /// </summary>
    public class QuestListView : MonoBehaviour
    {
        #region events
        public event PlayerClaimRewardHandler PlayerClaimReward;
        #endregion

        #region fields and properties
        [SerializeField]
        private QuestView originalQuestView;

        [Space()]
        [SerializeField]
        private OrderedEventDispatcher onViewedQuestsList = new OrderedEventDispatcher();

        /// <summary>
        /// Pool index equals quest index; items are added in order and never removed.
        /// </summary>
        private List<QuestView> questViews = new List<QuestView>();
        #endregion


        #region methods
        /// <summary>
        /// Example: with 5 pooled views and 3 quests, views 0 to 2 get new content and are shown,
        /// and views 3 and 4 are hidden. With 2 pooled views and 3 quests, one new view is created
        /// for index 2.
        /// </summary>
        public void ViewQuestsList(IQuest[] quests)
        {
            for (int i = 0; i < quests.Length; i++)
            {
                if (i < this.questViews.Count)
                {
                    this.questViews[i].SetContent(quests[i], i);
                    this.questViews[i].gameObject.SetActive(true);
                }
                else
                {
                    QuestView questView = this.AddNewQuestView();
                    questView.SetContent(quests[i], i);
                    questView.gameObject.SetActive(true);
                }
            }

            for (int i = quests.Length; i < this.questViews.Count; i++)
            {
                this.questViews[i].gameObject.SetActive(false);
            }

            this.onViewedQuestsList.Dispatch();
        }

        /// <summary>
        /// The template in the scene is used as item 0, so an empty pool produces no clone. The
        /// claim handler is attached once per item, here at creation, so reused items are never
        /// subscribed twice.
        /// </summary>
        private QuestView AddNewQuestView()
        {
            if (this.questViews.Count == 0)
            {
                this.questViews.Add(this.originalQuestView);
                this.originalQuestView.PlayerClaimReward += this.QuestView_PlayerClaimReward;
                return this.originalQuestView;
            }

            QuestView questView = Instantiate(this.originalQuestView);
            // Passing false keeps the clone's local transform values under the shared parent.
            // SetAsLastSibling makes the sibling order follow the pool order.
            questView.transform.SetParent(this.originalQuestView.transform.parent, false);
            questView.transform.SetAsLastSibling();

            questView.PlayerClaimReward += this.QuestView_PlayerClaimReward;

            this.questViews.Add(questView);
            return questView;
        }
        #endregion

        #region handler methods
        /// <summary>
        /// Re-raises the item's claim with the quest and its list index, and does nothing when no
        /// one is subscribed.
        /// </summary>
        private void QuestView_PlayerClaimReward(IQuest quest, int idInListView)
        {
            if (this.PlayerClaimReward != null)
            {
                this.PlayerClaimReward(quest, idInListView);
            }
        }
        #endregion
    }
}
