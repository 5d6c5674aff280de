/*
 * Base for components that play a sound effect: PlayFxSound plays the component's own sound and
 * PlaySound plays the given clip. The playing is not written yet.
 */
using UnityEngine;

namespace GALDETRO.Core.HelperComponent
{
    public class SoundFxTriggerer : MonoBehaviour
    {
        public void PlayFxSound()
        {
        }

        public void PlaySound(AudioClip audioClip)
        {
        }
    }
}
