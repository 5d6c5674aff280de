/*
 * Shows a message to the player: with one button, or with yes and no buttons whose answer goes to
 * onComplete (true for yes). The popup is not written yet.
 */
using System;

namespace GALDETRO.Core
{
    public class MessagePopup
    {
        public void ShowMessage(string title, string message, string okText)
        {
        }

        public void ShowMessage(string title, string message, string yesText, string noText, bool modal, Action<bool> onComplete)
        {
        }
    }
}
