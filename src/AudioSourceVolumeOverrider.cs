/*
 * Overrides the attached AudioSource's volume every frame: 0 while the game is paused or sound is
 * off in Config, otherwise normalVolume.
 */
using System;
using Middle;
using Gameplay;

using UnityEngine;


[RequireComponent(typeof(AudioSource))]
public class AudioSourceVolumeOverrider : MonoBehaviour
{
	[SerializeField][HideInInspector] AudioSource audioSource;

	Config config;

	[SerializeField][Range(.0f, 1.0f)] float normalVolume = 1.0f;
	
	
	public void Awake()
	{
		config = Config.Instance;
	}

	public void Update()
	{
		if(GameData.Instance.IsPause)
		{
			this.audioSource.volume = .0f;	
			return;
		}

		this.audioSource.volume = config.Sound ? this.normalVolume : .0f;
	}

	public void Reset()
	{
		// Runs in the editor when the component is added or reset. It caches the AudioSource in a
		// hidden serialized field that Update and OnValidate rely on.
		this.audioSource = GetComponent<AudioSource>();
	}
	
	public void OnValidate()
	{
		this.audioSource.volume = this.normalVolume;
	}
}
