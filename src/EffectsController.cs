/*
 * Base for pooled visual effects. Play and Stop set a running flag and fire events assigned in the
 * inspector, Start puts every child ParticleRenderer on one sorting layer, and returning to the
 * pool parks the object at (10, 10, 10).
 */
using UnityEngine;
using UnityEngine.Events;

public class EffectsController : PooledObject
{
	public EffectKey effectKey;

	[SerializeField] UnityEvent play;
	[SerializeField] UnityEvent stop;

	protected bool isRunning;
	public GameObject target;

	public string sortingLayerName = "Explosion";

	protected virtual void Start() {
		var list = GetComponentsInChildren<ParticleRenderer>();
		foreach(var p in list) {
			p.sortingLayerName = sortingLayerName;
		}
	}

	public virtual void Play() {
		isRunning = true;
		play.Invoke();
	}

	public virtual void Stop() {
		isRunning = false;
		stop.Invoke();
	}

	public override void ReturnToPool() {
		base.ReturnToPool();
		transform.position = new Vector3(10, 10, 10);
	}
}
