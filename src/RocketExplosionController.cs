/*
 * On start, moves every child legacy ParticleRenderer to the configured sorting layer. A coroutine
 * then destroys the whole object after timeLife seconds.
 */
using UnityEngine;
using System.Collections;

public class RocketExplosionController : MonoBehaviour {
	public float timeLife;
	public string sortingLayerName = "default";

	private IEnumerator DestroyAfter(float timeLife)
	{
		yield return new WaitForSeconds(timeLife);
		Destroy(gameObject);
	}

	void Start () { 

		//particle
		ParticleRenderer[] particles = GetComponentsInChildren<ParticleRenderer>();
		foreach (var particle in particles) {
				particle.sortingLayerName = sortingLayerName;
		}

		StartCoroutine(DestroyAfter(timeLife));
	}
}
