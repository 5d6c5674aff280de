/*
 * Plays an attached audio source on demand, but only when sound is switched on in MiddleDelivery.
 */
using UnityEngine;
using Middle;

namespace Gameplay.HelperComponent
{
	[System.Obsolete]
    [AddComponentMenu("Deprecated_SoundFxTriggerer")]
    public class SoundFxTriggerer : MonoBehaviour
    {
        [SerializeField] private AudioSource audioSource;
        
        [ContextMenu("Trigger")]
        public void Trigger()
        {
            if (MiddleDelivery.Instance.Sound)
			{
				audioSource.Play();
            }
        }

        /// <summary>
        /// OnValidate runs in the editor after each inspector change and forces the source to play
        /// only when triggered, and only once.
        /// </summary>
        public void OnValidate()
        {
            if (audioSource != null)
            {
                audioSource.playOnAwake = false;
                audioSource.loop = false;
            }
        }
    }
}
