/*
 * Plays a randomly chosen sound each time TriggerRandom runs.
 */
using UnityEngine;

namespace GALDETRO.Core.HelperComponent
{
    public class RandomSoundFxTriggerer : SoundFxTriggerer
    {
        [SerializeField]
        [Header("RandomSoundFxTriggerer")]
        private AudioClip[] additionalAudioClips = new AudioClip[0];

        public void TriggerRandom()
        {
            // The upper bound is exclusive, so two extra clips give -1, 0 or 1 with equal odds; -1
            // plays the base sound, and an empty array always yields -1.
            var randomIndex = Random.Range(-1, this.additionalAudioClips.Length);

            if (randomIndex == -1)
            {
                this.PlayFxSound();
            }
            else
            {
                this.PlaySound(this.additionalAudioClips[randomIndex]);
            }
        }
    }
}
