/*
 * Shows a message to the player: with one button, or with yes and no buttons whose answer goes to
 * onComplete (true for yes). The popup hides itself when a button is clicked, before the answer
 * is passed on, so the answer may show another message.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace GALDETRO.Core
{
    public class MessagePopup : MonoBehaviour
    {
        [SerializeField]
        private Text titleText;

        [SerializeField]
        private Text messageText;

        [SerializeField]
        private Button okButton;

        [SerializeField]
        private Button yesButton;

        [SerializeField]
        private Button noButton;

        private Action<bool> onComplete;

        public void Awake()
        {
            okButton.onClick.AddListener(() => Answer(true));
            yesButton.onClick.AddListener(() => Answer(true));
            noButton.onClick.AddListener(() => Answer(false));
        }

        public void ShowMessage(string title, string message, string okText)
        {
            Show(title, message, null);
            SetButton(okButton, okText);
        }

        public void ShowMessage(string title, string message, string yesText, string noText, bool modal, Action<bool> onComplete)
        {
            Show(title, message, onComplete);
            SetButton(yesButton, yesText);
            SetButton(noButton, noText);
        }

        private void Show(string title, string message, Action<bool> onComplete)
        {
            this.onComplete = onComplete;
            titleText.text = title;
            messageText.text = message;
            okButton.gameObject.SetActive(false);
            yesButton.gameObject.SetActive(false);
            noButton.gameObject.SetActive(false);
            gameObject.SetActive(true);
        }

        private void SetButton(Button button, string text)
        {
            button.GetComponentInChildren<Text>(true).text = text;
            button.gameObject.SetActive(true);
        }

        private void Answer(bool yes)
        {
            var answer = onComplete;
            onComplete = null;
            gameObject.SetActive(false);
            if (answer != null)
            {
                answer(yes);
            }
        }
    }
}
