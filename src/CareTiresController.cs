/*
 * Advances this effect's particle system by hand each frame, scaled by a speed multiplier, while
 * copying a target's position and rotation. Without an active target it advances at the normal
 * rate. Init passes the target to both side systems' ParticleCustomController and starts playback.
 */
using UnityEngine;

public class CareTiresController : EffectsController
{
	ParticleSystem pSystem;
	[SerializeField] ParticleSystem pSystemLeft;
	[SerializeField] ParticleSystem pSystemRight;

	float startLifeTime;
	[SerializeField] Transform target;
	float speed = 1f;

	void Awake() {
		pSystem = GetComponent<ParticleSystem>();
		startLifeTime = pSystemLeft.startLifetime;
	}

	void Update() {
		if(target && target.gameObject.activeSelf) {
			UpdateSpeed();
			UpdatePosition();
		}
		else {
			pSystem.Simulate(1 * Time.deltaTime, true, false);
		}
	}

	void UpdateSpeed() {
		pSystem.Simulate(speed * Time.deltaTime, true, false);
	}

	void UpdatePosition() {
		if(target != null && target.gameObject.activeSelf) {
			transform.position = target.position;
			transform.rotation = target.rotation;
		}
	}

	public void SetSpeed(float speed) {
		this.speed = speed;
	}

	public void Init(Transform target, float speed) {
		this.target = target;
		this.speed = speed;
		pSystemLeft.GetComponent<ParticleCustomController>().Init(target);
		pSystemRight.GetComponent<ParticleCustomController>().Init(target);
		Play();
	}

	public override void Play() {
		pSystem.Play(true);
	}

	public override void Stop() {
		target = null;
		pSystem.Stop(true);
		// Waits the left system's start lifetime (read in Awake) plus 0.2 s, so particles already
		// emitted can play out before the object goes back to the pool.
		CustomInvoke(ReturnToPool, startLifeTime + 0.2f);
	}
}
