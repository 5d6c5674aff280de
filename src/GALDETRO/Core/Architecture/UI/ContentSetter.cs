/*
 * Base for a UI part that fills itself from the game's data. SetContent runs each time the object
 * is enabled and on every Refresh.
 */
using UnityEngine;

namespace GALDETRO.Core.Architecture.UI
{
    public abstract class ContentSetter : MonoBehaviour, IUIRefresher
    {
        public void OnEnable()
        {
            SetContent();
        }

        public void Refresh()
        {
            SetContent();
        }

        protected abstract void SetContent();
    }
}
