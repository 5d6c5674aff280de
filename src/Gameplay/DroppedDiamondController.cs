using GALDETRO.Core.Architecture.Pool;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

namespace Gameplay
{
	public class DroppedDiamondController : MyCustom.CustomMonoBehaviour, IPoolMember<DroppedDiamondController>
	{
		/// <summary>
		/// Indicates whether the controller has received the ReturnToPool call. Initial value will be false.
		/// </summary>
		public bool InPool {
			get { return inPool; }
			set { inPool = value; }
		}

		/// <summary>
		/// Reference to the Pool that owns this controller.
		/// </summary>
		public IPool<DroppedDiamondController> Pool {
			get { return pool; }
			set { pool = value; }
		}

		/// <summary>
		/// Create a clone of this controller.
		/// This method will be called when the Pool need more instances of this controller.
		/// The new instance should be independent, any change of the clone should not affect others.
		/// </summary>
		public DroppedDiamondController Clone() {
			return Instantiate(this);
		}

		/// <summary>
		/// Initial velocity of the appearing movement.
		/// </summary>
		[SerializeField] Vector2 initialVelocity = new Vector2();

		/// <summary>
		/// Gravitational pull.
		/// </summary>
		[SerializeField] Vector2 acceleration = new Vector2();

		/// <summary>
		/// The min range to spawn on screen.
		/// </summary>
		[SerializeField] Vector2 minPosition = new Vector2();

		/// <summary>
		/// The max range to spawn on screen.
		/// </summary>
		[SerializeField] Vector2 maxPosition = new Vector2();

		/// <summary>
		/// Text to display amount.
		/// </summary>
		[SerializeField] TextMesh diamondAmoundText = null;

		/// <summary>
		/// Reference to the collider component, need to disable when the diamond fly to user.
		/// </summary>
		[Space]
		[SerializeField] Collider2D touchCollider = null;

		/// <summary>
		/// The amount will be add to my diamonds amount when touch by cursor.
		/// </summary>
		int diamondAmound;
		bool colected;

		/// <summary>
		/// The controller is in pool or not.
		/// </summary>
		bool inPool = false;

		/// <summary>
		/// Reference to the pool.
		/// </summary>
		IPool<DroppedDiamondController> pool = null;

		/// <summary>
		/// The running auto disappear animation.
		/// </summary>
		Coroutine autoDisappearCoroutine;

		/// <summary>
		/// Sound FX drop, will play when appearing.
		/// </summary>
		[Header("Sound FX")]
		[SerializeField]
		[Space]
		AudioClip drop;

		/// <summary>
		/// Sound FX picked up, will play when user touch.
		/// </summary>
		[SerializeField]
		[Space]
		[Header("Sound FX")]
		AudioClip pick;

		AudioSource audioSource;

		/// <summary>
		/// The burst can move away from the center.
		/// </summary>
		[Header("Appearing")]
		[SerializeField] float maxRadius = 1.0f;

		/// <summary>
		/// The duration of animation when the diamond appearing.
		/// </summary>
		[SerializeField] float appearAnimationDuration = 1.0f;

		/// <summary>
		/// The duration of the disappear animation when the diamond be touch.
		/// </summary>
		[SerializeField] float disappearOnTouchAnimationDuration = 1.0f;

		/// <summary>
		/// The duration of the disappear animation.
		/// </summary>
		[SerializeField] float disappearAnimationDuration = 1.0f;

		/// <summary>
		/// Auto disappear after amount of time no touch.
		/// </summary>
		[SerializeField] float autoDisappearDuration = 5.0f;

		/// <summary>
		/// Event will be invoked when appear, the controller allow to received touch event at this time.
		/// </summary>
		[Header("Events")]
		[SerializeField] UnityEvent onAppeared = new UnityEvent();

		/// <summary>
		/// Event will be invoked when the diamond fades out.
		/// </summary>
		[SerializeField] UnityEvent onFadeOut = new UnityEvent();

		/// <summary>
		/// Event will be invoked when user touch the diamond.
		/// </summary>
		[SerializeField] UnityEvent onTouched = new UnityEvent();


		public void Start() {
			diamondAmoundText.text = string.Empty;
			SingletonMonoBehaviour<GameplayManager>.Instance.OnEndGameEvent += OnEndGame;
			SingletonMonoBehaviour<GameplayManager>.Instance.OnReloadEvent += OnReloadEvent;
			audioSource = GetComponent<AudioSource>();
		}

		private void OnReloadEvent() {
			ForceDisappear();
		}

		void OnEndGame() {
			if(InPool) return;

			switch(SingletonMonoBehaviour<CanvasController>.Instance.endGamePupupController.BattleStatus) {
			case BattleStatus.Victory:
				CurrentOnVictoryEvent();
				break;
			case BattleStatus.Defeat:
				ForceDisappear();
				break;
			}
		}

		private void ForceDisappear() {
			StopAllCoroutines();
			Pool.PushInstance(this);
			gameObject.SetActive(false);
		}

		void CurrentOnVictoryEvent() {
			if(InPool == false && gameObject.activeSelf) {
				CustomInvoke(ColectDiamonds, 1.0f);
			}
		}

		/// <summary>
		/// Called by usercode.
		/// Spawn a new diamond and start animation.
		/// </summary>
		/// <param name="position"></param>
		/// <param name="amount"></param>
		public void StartAt(Vector3 position, int amount) {
			diamondAmound = amount;
			colected = false;
			gameObject.SetActive(true);
			Appear(position);
			autoDisappearCoroutine = StartCoroutine(AutoDisappear());
		}

		/// <summary>
		/// Animate position of diamond, position will start at position.
		/// </summary>
		/// <param name="position"></param>
		void Appear(Vector3 position) {
			playSoundFX(drop);
			initialVelocity.x = Mathf.Abs(initialVelocity.x) * (position.x > 0 ? -1 : 1);
			StartCoroutine(ParabolicMove(position, initialVelocity, acceleration, appearAnimationDuration, OnAppeared));
		}

		/// <summary>
		/// Call when appear, enable the touch collider and invoke onAppeared;
		/// </summary>
		void OnAppeared() {
			touchCollider.enabled = true;
			onAppeared.Invoke();
		}

		/// <summary>
		/// Generate a new random position around here.
		/// </summary>
		/// <param name="startPosition"></param>
		/// <returns></returns>
		Vector3 GetTargetPosition(Vector3 startPosition) {
			Vector3 targetPosition = (Vector3)Random.insideUnitCircle * maxRadius + startPosition;
			targetPosition.x = Mathf.Clamp(targetPosition.x, minPosition.x, maxPosition.x);
			targetPosition.y = Mathf.Clamp(targetPosition.y, minPosition.y, maxPosition.y);
			return targetPosition;
		}

		/// <summary>
		/// Animate the position of the diamond from start to target in duration.
		/// </summary>
		/// <param name="startPosition"></param>
		/// <param name="targetPosition"></param>
		/// <param name="duration"></param>
		/// <param name="callback"></param>
		/// <returns></returns>
		IEnumerator MoveToTargetPosition(Vector3 startPosition, Vector3 targetPosition, float duration, System.Action callback) {
			float timeTracking = 0.0f;
			while(timeTracking < duration) {
				timeTracking = Mathf.MoveTowards(timeTracking, duration, Time.unscaledDeltaTime);
				transform.position = Vector3.Lerp(startPosition, targetPosition, timeTracking / duration);
				yield return new WaitForEndOfFrame();
			}
			if(callback != null) callback();
		}

		/// <summary>
		/// Animate to a position, position will start at startPosition and goes in a parabola.
		/// </summary>
		/// <param name="startPosition"></param>
		/// <param name="velocity"></param>
		/// <param name="acceleration"></param>
		/// <param name="duration"></param>
		/// <param name="callback"></param>
		/// <returns></returns>
		IEnumerator ParabolicMove(Vector3 startPosition, Vector3 velocity, Vector3 acceleration, float duration, System.Action callback) {
			float timeTracking = 0;
			transform.position = startPosition;
			float unscaleDeltatime = Time.unscaledDeltaTime;
			while(timeTracking < duration) {
				timeTracking = Mathf.MoveTowards(timeTracking, duration, unscaleDeltatime);
				velocity = velocity + acceleration * unscaleDeltatime;
				transform.Translate(velocity * unscaleDeltatime);
				yield return new WaitForEndOfFrame();
			}
			if(callback != null) callback();
		}

		/// <summary>
		/// Call by UI editor.
		/// Invoke onTouched event and start ColectDiamonds.
		/// </summary>
		public void OnClickDiamond() {
			onTouched.Invoke();
			ColectDiamonds();
		}

		/// <summary>
		/// Indicate that the diamond has been touch, stop the current auto disappear animation, and start the new disappear animation.
		/// </summary>
		void ColectDiamonds() {
			if(colected) return;
			colected = true;
			playSoundFX(pick);
			if(autoDisappearCoroutine != null) StopCoroutine(autoDisappearCoroutine);
			touchCollider.enabled = false;
			Vector3 targetPosition = transform.position + new Vector3 { y = 1f };
			StartCoroutine(MoveToTargetPosition(transform.position, targetPosition, disappearOnTouchAnimationDuration, OnDisappearedOnTouch));
			CustomInvoke(FadeOut, disappearOnTouchAnimationDuration / 2);

			GameData.Instance.ColectedDiamonds += diamondAmound;
			diamondAmoundText.text = "+" + diamondAmound;
		}

		/// <summary>
		/// Call when disappear on touch.
		/// Deactive the gameobject and push this back to the pool.
		/// </summary>
		void OnDisappearedOnTouch() {
			gameObject.SetActive(false);
			Pool.PushInstance(this);
		}

		/// <summary>
		/// Animate auto disappear after amount of time to live.
		/// </summary>
		/// <returns></returns>
		IEnumerator AutoDisappear() {
			float timeTracking = 0.0f;
			while(timeTracking < autoDisappearDuration) {
				timeTracking = Mathf.MoveTowards(timeTracking, autoDisappearDuration, Time.unscaledDeltaTime);
				yield return new WaitForEndOfFrame();
			}
			FadeOut();
			CustomInvoke(OnDisappearedOnTouch, 1f);
		}

		/// <summary>
		/// Call when been fade out and invoke onFadeOut event.
		/// </summary>
		void FadeOut() {
			onFadeOut.Invoke();
		}

		void OnReturnPool() {
			diamondAmoundText.text = string.Empty;
		}

		public void OnDisable() {
			OnReturnPool();
		}

		/// <summary>
		/// Play audio if config enabled.
		/// </summary>
		/// <param name="clip"></param>
		void playSoundFX(AudioClip clip) {
			if(!Middle.Config.Instance.Sound)
				return;
			if(audioSource == null)
				audioSource = GetComponent<AudioSource>();

			audioSource.clip = clip;
			audioSource.Play();
		}
	}
}
