/*
 * Shows the daily bonus calendar. Awake caches the shared progress data and clones the template
 * card so there is one card per bonus day. Each OnEnable refreshes the progress, toggles the claim
 * and double buttons, restyles every card as past, present or future relative to LastDayNumber,
 * and may shift the scroll panel. GetTodayReward only records the claim, adds diamonds and saves.
 * The cards change only when UpdatePanelContent runs again.
 */
namespace MainMenu
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    using GALDETRO.Core;
    using GALDETRO.Core.PlayerData;

    public class DailyBonusPanel : MonoBehaviour
    {
        /// <summary>
        /// How a card is styled. Past and Present take the active value sprite, Future takes the
        /// inactive one. Each case picks its own border.
        /// </summary>
        private enum CardType
        {
            Past,
            Present,
            Future
        }

        [SerializeField]
        private DailyBonusCard dayZeroCard;

        [SerializeField]
        private UIGrid cardsGrid;

        [SerializeField]
        private string pastDayCardBorderSpriteName;

        [SerializeField]
        private string currentDayCardBorderSpriteName;

        [SerializeField]
        private string futureDayCardBorderSpriteName;

        [SerializeField]
        private string dayTextFormat = "DAY {0}";

        [SerializeField]
        private string valueTextFormat = "x{0}";

        [SerializeField]
        private List<string> activeValueSpritesName = new List<string>();

        [SerializeField]
        private List<string> inactiveValueSpritesName = new List<string>();

        /// <summary>
        /// Indexed by zero-based day number. Entry 0 is the template card already in the scene.
        /// </summary>
        private List<DailyBonusCard> cards = new List<DailyBonusCard>();

        [Header("Position correction")]
        [SerializeField]
        private UIPanel correctPanel;

        /// <summary>
        /// Compared against the integer LastDayNumber. Once that day is reached, the panel jumps to
        /// correctPositionX.
        /// </summary>
        [SerializeField]
        private float correctPositionDay;

        [SerializeField]
        private float correctPositionX = -828f;

        [Space]
        [SerializeField]
        private GameObject getItButton;

        [SerializeField]
        private GameObject doubleRewardButton;

        private DailyBonusProgressData progressData;

        public void Awake()
        {
            // Awake runs before the first OnEnable, so progressData is set before
            // UpdatePanelContent first reads it.
            progressData = PlayerDataManager.Instance.DailyBonusProgress.Data;
            CreateCardsList();
        }

        public void OnEnable()
        {
            UpdatePanelContent();
        }

        public void SetGameObjectActive()
        {
            gameObject.SetActive(true);
        }

        public void SetGameObjectInactive()
        {
            gameObject.SetActive(false);
        }

        public void GetTodayReward()
        {
          // The amount depends only on LastDayNumber and ShouldDoubleValue, not on Rewarded.
          // Saving comes last so both changes are stored together.
          progressData.Rewarded = true;
		 Middle.Config.Instance.NumberDiamond += GetTodayRewardAmount();
          PlayerDataManager.Instance.DailyBonusProgress.SaveData();
        }

        public void UpdatePanelContent()
        {
            RefreshProgressData();
            getItButton.SetActive(!progressData.Rewarded);
            // The double reward button is visible only while doubling is not yet active.
            doubleRewardButton.SetActive(!progressData.ShouldDoubleValue);

            UpdateCardsContent();
        }

        private void RefreshProgressData()
        {
            if (progressData.ShouldRefresh)
            {
                progressData.Refresh();
            }
        }

        private int GetTodayRewardAmount()
        {
            // For example, if the base reward for the current day is 50 and doubling is on, this
            // returns 100.
            return DailyBonusDefinition.Instance.GetRewardForDay(progressData.LastDayNumber) * (progressData.ShouldDoubleValue ? 2 : 1);
        }

        private void CreateCardsList()
        {
            // With 7 days, the template plus 6 clones gives 7 cards. With 0 or 1 day, only the
            // template remains.
            int numberOfDays = PlayerDataManager.Instance.DailyBonusProgress.Data.NumberOfDays;
            cards.Add(dayZeroCard);

            for (int i = 0; i < numberOfDays - 1; i++)
            {
                // Clones share the template's parent, so cardsGrid lays them all out when
                // Reposition is called.
                var card = Instantiate(dayZeroCard, dayZeroCard.transform.parent);
                cards.Add(card);
            }

            cardsGrid.Reposition();
        }

        private void UpdateCardsContent()
        {
            int lastDayNumber = progressData.LastDayNumber;
            var rewarded = progressData.Rewarded;

            // For example, with LastDayNumber 2 and nothing claimed, cards 0 and 1 are Past, card
            // 2 is Present, and cards 3 onward are Future. Once the reward is claimed, card 2
            // turns Past.
            for (int i = 0; i < cards.Count; i++)
            {
                if (i == lastDayNumber)
                {
                    SetContentForCard(cards[i], i, rewarded ? CardType.Past : CardType.Present);
                }
                else
                {
                    SetContentForCard(cards[i], i, i < lastDayNumber ? CardType.Past : CardType.Future);
                }
            }

            CorrectViewPosition();
        }

        private void SetContentForCard(DailyBonusCard card, int day, CardType cardType)
        {
            // Every card shows its doubled value while ShouldDoubleValue is set, not only today's
            // card.
            int value = DailyBonusDefinition.Instance.GetRewardForDay(day) * (progressData.ShouldDoubleValue ? 2 : 1);

            string borderSpriteName = GetBorderSpriteName(cardType);
            // Titles are one-based, so day 0 reads "DAY 1" with the default format.
            string titleText = string.Format(dayTextFormat, day + 1);
            // Both value sprite lists are indexed by day. Each needs at least as many entries as
            // there are cards, or this throws.
            string valueSpriteName = GetValueSpriteName(day, cardType);
            string valueText = string.Format(valueTextFormat, value);
            bool rewarded;

            // Mirrors the card type. The claimed marker shows on earlier days, and on today only
            // after the claim.
            if (day == progressData.LastDayNumber)
            {
                rewarded = progressData.Rewarded;
            }
            else
            {
                rewarded = day < progressData.LastDayNumber;
            }

            card.SetContent(
                borderSpriteName,
                titleText,
                valueSpriteName,
                valueText,
                rewarded);
        }

        private string GetBorderSpriteName(CardType cardType)
        {
            switch (cardType)
            {
                case CardType.Past:
                    return pastDayCardBorderSpriteName;

                case CardType.Present:
                    return currentDayCardBorderSpriteName;

                case CardType.Future:
                    return futureDayCardBorderSpriteName;

                default:
                    // Not reachable with the three declared CardType values.
                    throw new Exception();
            }
        }

        private string GetValueSpriteName(int day, CardType cardType)
        {
            switch (cardType)
            {
                case CardType.Past:
                    return activeValueSpritesName[day];

                case CardType.Present:
                    return activeValueSpritesName[day];

                case CardType.Future:
                    return inactiveValueSpritesName[day];

                default:
                    throw new Exception();
            }
        }

        /// <summary>
        /// For NGUI clipping, moving the panel left by some amount and shifting clipOffset right by
        /// the same amount keeps the visible window fixed while the content slides. With the
        /// default of -828, clipOffset.x becomes 828.
        /// </summary>
        private void CorrectViewPosition()
        {
            if (progressData.LastDayNumber >= correctPositionDay)
            {
                var position = correctPanel.transform.localPosition;
                position.x = correctPositionX;
                correctPanel.transform.localPosition = position;

                position = correctPanel.clipOffset;
                position.x = -correctPanel.transform.localPosition.x;
                correctPanel.clipOffset = position;
            }
        }
    }
}
