/*
 * Plays short sound effects from clips; PlayEffect returns a number by which TryStopEffect stops
 * that effect.
 */
using GALDETRO.Core;
using UnityEngine;

public class SoundFxManager : SingletonMonoBehaviour<SoundFxManager>, ISoundFxManager
{
    public int PlayEffect(AudioClip audioClip, float volumeScale)
    {
        return 0;
    }

    public void TryStopEffect(int effectInstanceId)
    {
    }
}
