/*
 * On each enable, mutes its audio source if config turns sound off, then after timeLife seconds
 * hands the object back to the rocket pool in SpawnExplosion, and a later re-enable restarts the
 * timer.
 */
using UnityEngine;
using System.Collections;
using Gameplay;

namespace Gameplay.Explosion
{
	public class RocketExplosion : MonoBehaviour
	{
		public float timeLife = 3.0f;

		private void OnEnable()
		{
			if (Middle.Config.Instance.Sound == false && this.GetComponent<AudioSource> () != null)
				transform.GetComponent<AudioSource> ().enabled = false;
			StartCoroutine (PushToPool (timeLife));
		}

		private IEnumerator PushToPool(float deltaTime)
		{
			yield return new WaitForSeconds (deltaTime);
			SpawnExplosion.Current.PushAirCraftRocketExplosion (gameObject);
		}
	}
}
