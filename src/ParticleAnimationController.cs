/*
 * Stores the particle system's start lifetime on Awake and applies the stored value again each
 * time Play is called.
 */
using UnityEngine;

[RequireComponent (typeof(ParticleSystem))]
public class ParticleAnimationController : MonoBehaviour
{
	private ParticleSystem particle;
	public float emissionRate;
	public float startLifetime;
	public float startLifeTime = 1;

	void Awake ()
	{
		particle = GetComponent<ParticleSystem> ();
		// Play uses this field, so a changed value here takes effect at the next Play.
		startLifetime = particle.startLifetime;
		startLifeTime = particle.startLifetime;
	}

	public void Play ()
	{
		particle.startLifetime = startLifetime;
		particle.Play ();
	}
}
