/*
 * PlayEffect returns an int that TryStopEffect takes to stop that effect.
 */
using UnityEngine;

namespace GALDETRO.Core
{
	public interface ISoundFxManager
	{
		int PlayEffect(AudioClip audioClip, float volumeScale);	
		void TryStopEffect(int effectInstanceId);
	}
}
