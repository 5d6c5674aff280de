/*
 * A sound that plays one of several clips, picked at random each time.
 */
using UnityEngine;

public class RandomAudioSource : MonoBehaviour
{
    public bool isPlaying
    {
        get { return false; }
    }

    public void Play()
    {
    }
}
