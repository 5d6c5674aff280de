/*
 * Starts the looping background track for the level's map theme and keeps its volume matched to
 * the music setting every frame.
 */
using Middle;
using UnityEngine;
using GALDETRO.Core;

public class GameplayBackgroundMusic : SingletonMonoBehaviour<GameplayBackgroundMusic> {


    public MapTheme mapTheme;
	public AudioSource[] audioSources;

    private AudioSource audioSource;
    private int themeId;

    void Awake() {
		// The theme enum value is the index into audioSources, so the array order must follow the
		// MapTheme order; a null slot leaves the level silent.
		themeId = (int)mapTheme;
        if (audioSources[themeId] != null)
        {
            audioSource = Instantiate(audioSources[themeId]);
            audioSource.volume = Config.Instance.Music ? 1 : 0;
            audioSource.loop = true;
            audioSource.Play();
        }
	}

    private void Update()
    {
        UpdateVolume();
    }

    private void UpdateVolume() {
	    if (audioSource != null)
	    {
	        audioSource.volume = Config.Instance.Music ? 1 : 0;
	    }
    }

    public void StopBackgroundMusic()
    {
        if (audioSource != null)
            audioSource.Stop();
    }

    public void PlayMusicBackground()
    {
        if (audioSource != null)
            audioSource.Play();
    }
}
