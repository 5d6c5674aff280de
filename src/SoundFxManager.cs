/*
 * Plays short sound effects from clips, each on its own source under this object, at the given
 * volume while sound is on and at volume 0 while it is off. PlayEffect returns the source's
 * instance id, by which TryStopEffect stops that effect; a source is destroyed when its clip ends.
 */
using GALDETRO.Core;
using Middle;
using UnityEngine;

public class SoundFxManager : SingletonMonoBehaviour<SoundFxManager>, ISoundFxManager
{
    public int PlayEffect(AudioClip audioClip, float volumeScale)
    {
        AudioSource source = new GameObject(audioClip.name).AddComponent<AudioSource>();
        source.transform.SetParent(transform);
        source.clip = audioClip;
        source.volume = Config.Instance.Sound ? volumeScale : 0;
        source.Play();
        Destroy(source.gameObject, audioClip.length);
        return source.GetInstanceID();
    }

    public void TryStopEffect(int effectInstanceId)
    {
        foreach (AudioSource source in GetComponentsInChildren<AudioSource>())
        {
            if (source.GetInstanceID() == effectInstanceId)
            {
                source.Stop();
            }
        }
    }
}
