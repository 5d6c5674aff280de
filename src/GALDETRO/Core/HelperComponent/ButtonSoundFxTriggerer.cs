/*
 * Plays the base class's sound effect whenever the sibling Button is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

namespace GALDETRO.Core.HelperComponent
{
    [RequireComponent(typeof(Button))]
    [DisallowMultipleComponent]
    public class ButtonSoundFxTriggerer : SoundFxTriggerer
    {
        [SerializeField]
        [HideInNormalInspector]
        private Button button;

        public void Awake()
        {
            this.button.onClick.AddListener(this.OnButtonClicked);
        }

        /// <summary>
        /// Runs when the component is added or reset in the editor, caching the Button that Awake
        /// subscribes to.
        /// </summary>
        public void Reset()
        {
            this.button = GetComponent<Button>();
        }

        private void OnButtonClicked()
        {
            this.PlayFxSound();
        }
    }
}
