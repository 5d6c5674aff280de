/*
 * Base for components that play a sound effect through their audio source, while sound is on:
 * PlayFxSound plays the component's own clip and PlaySound plays the given clip.
 */
using Middle;
using UnityEngine;

namespace GALDETRO.Core.HelperComponent
{
    public class SoundFxTriggerer : MonoBehaviour
    {
        [SerializeField]
        private AudioSource audioSource;

        [SerializeField]
        private AudioClip audioClip;

        public void PlayFxSound()
        {
            PlaySound(audioClip);
        }

        public void PlaySound(AudioClip audioClip)
        {
            if (Config.Instance.Sound)
            {
                audioSource.clip = audioClip;
                audioSource.Play();
            }
        }
    }
}
