/*
 * Owns one info card per enemy id, where a card's index in the list is its id. Awake registers the
 * static instance, gives each card its id and the popup, hides every card, and subscribes to the
 * gameplay events. Pausing hides the card root, unpausing shows it again, and a reload deactivates
 * every card. numberOfShowingButtons counts the active cards.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Gameplay
{
    public class NewEnemyInformationUIManager : MonoBehaviour
    {
        private static NewEnemyInformationUIManager instance;

        public static NewEnemyInformationUIManager Instance
        {
            get { return instance; }
            private set { instance = value; }
        }

        [SerializeField] private NewEnemyInformationPopup newEnemyInformationPopup;
        [SerializeField] private GameObject cardsRoot;
        
        private int numberOfShowingButtons = 0;

        [SerializeField] private List<NewEnemyInformationButton> buttons = new List<NewEnemyInformationButton>();

        public void Awake()
        {
            Instance = this;
            
            InitializeButtons();

            // GameplayManager.Instance must already exist when this Awake runs.
            GameplayManager.Instance.OnUnpaused += Instance_OnUnpaused;
            GameplayManager.Instance.OnPaused += Instance_OnPaused;
            GameplayManager.Instance.OnReloadEvent += Instance_OnReloadEvent;
        }

        private void Instance_OnReloadEvent()
        {
            DeactivateAllButtons();
        }

        private void DeactivateAllButtons()
        {
            for (int i = 0; i < buttons.Count; i++)
            {
                DeactivateButton(i);
            }
        }

        private void Instance_OnPaused()
        {
            cardsRoot.SetActive(false);
        }

        private void Instance_OnUnpaused()
        {
            cardsRoot.SetActive(true);
        }

        public void TryActivateButton(int enemyId)
        {
            // Ids past the end of the list are ignored; for example, with 6 cards, an id of 6 or
            // higher shows nothing.
            if (enemyId >= buttons.Count)
            {
                return;
            }

            numberOfShowingButtons++;
            
            buttons[enemyId].gameObject.SetActive(true);
            // Moving the card to the last sibling places it after the others, so the newest card
            // comes last in draw and layout order.
            buttons[enemyId].transform.SetAsLastSibling();
        }

        public void DeactivateButton(int enemyId)
        {
            var card = buttons[enemyId].gameObject;
            
            // Only an active card lowers the count, so deactivating a card that is already hidden
            // leaves the count unchanged.
            if(card.activeSelf)   
            {
                numberOfShowingButtons--;
                
                card.SetActive(false);
            }
        }
        
        private void InitializeButtons()
        {
            for (int i = 0; i < buttons.Count; i++)
            {
                buttons[i].EnemyId = i;
                buttons[i].NewEnemyInformationPopup = newEnemyInformationPopup;
                buttons[i].gameObject.SetActive(false);
            }
        }
    }
}
