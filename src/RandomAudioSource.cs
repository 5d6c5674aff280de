/*
 * A sound that plays one of several clips, picked at random each time.
 */
using UnityEngine;

public class RandomAudioSource : MonoBehaviour
{
    [SerializeField] private AudioSource audioSource;
    [SerializeField] private AudioClip[] clips = new AudioClip[0];

    public bool isPlaying
    {
        get { return audioSource.isPlaying; }
    }

    public void Play()
    {
        if (clips.Length > 0)
        {
            audioSource.clip = clips[Random.Range(0, clips.Length)];
        }
        audioSource.Play();
    }
}
