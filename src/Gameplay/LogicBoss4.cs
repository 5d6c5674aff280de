/*
 * Sends pooled minions from this enemy toward the nearest towers in range that do not yet carry
 * the damage-reduction buff, on a per-level cooldown. Update counts the cooldown down. At zero,
 * while the enemy moves at least minSpeed, GetTowers fills nearestTowers and CreateMinions runs as
 * a coroutine. Meanwhile the attacking flag makes Update return early, which freezes the cooldown
 * and keeps the target list from being refilled mid-spawn. OnAppear must run first, because it
 * picks the level's Parameters and seeds the timer.
 */
using UnityEngine;
using System.Collections;
using GALDETRO.Core.Architecture;
using System.Collections.Generic;

namespace Gameplay
{
	public class LogicBoss4 : EnemyController
	{
		[SerializeField]
		private Boss4MinionController boss4MinionController;
		[SerializeField, Header ("Level paramerters")]
		private Parameters parameters1;
		[SerializeField]
		private Parameters parameters2;
		[SerializeField]
		private Parameters parameters3;
		[SerializeField, Header ("Common setting")]
		private bool activateAtStart;
		[SerializeField]
		private float attackAnimationDuration = 1f;
		[SerializeField]
		private float minSpeed = 0.05f;
		[SerializeField]
		private float randomTimeDelayMin;
		[SerializeField]
		private float randomTimeDelayMax = 2f;
		[SerializeField]
		private float attackAnimationDurationRatio;
		[SerializeField, Space]
		private OrderedEventDispatcher onStartAttack = new OrderedEventDispatcher();
		[SerializeField]
		private OrderedEventDispatcher onFinishAttack = new OrderedEventDispatcher();
		[SerializeField]
		private OrderedEventDispatcher onCancelAttack = new OrderedEventDispatcher();

		/// <summary>
		/// Used both to skip towers that already have this buff and as the key given to each
		/// minion's Init, so the filter and the minions share one key.
		/// </summary>
		private string reduceDamageBuffKey = "DamageDecrementCommon";
		/// <summary>
		/// Seconds left before the next attack. It counts down only while not attacking, and an
		/// attack may start only at exactly zero.
		/// </summary>
		private float timeTracking;
		private List<TowerModel> inRangeTowers = new List<TowerModel> ();
		private List<TowerModel> nearestTowers = new List<TowerModel> ();
		private List<float> towersSquaredDistances = new List<float> ();
		private List<TowerModel> inRangeTowerAvailable = new List<TowerModel> ();
		private Parameters parameter;
		private bool attacking;

		[System.Serializable]
		private struct Parameters
		{
			[SerializeField]
			private float coolDownTimeSecond;

			public float CoolDownTimeSecond
			{
				get
				{
					return coolDownTimeSecond;
				}
				set
				{
					coolDownTimeSecond = value;
				}
			}

			[SerializeField]
			private int minionAmount;

			public int MinionAmount
			{
				get
				{
					return minionAmount;
				}
				set
				{
					minionAmount = value;
				}
			}

			[SerializeField]
			private float  skillRange;

			public float SkillRange
			{
				get
				{
					return skillRange;
				}
				set
				{
					skillRange = value;
				}
			}

			[SerializeField]
			private float  reduceDamagePercentage;

			public float ReduceDamagePercentage
			{
				get
				{
					return reduceDamagePercentage;
				}
				set
				{
					reduceDamagePercentage = value;
				}
			}

			[SerializeField]
			private float skillDurationTimeSecond;

			public float SkillDurationTimeSecond
			{
				get
				{
					return skillDurationTimeSecond;
				}
				set
				{
					skillDurationTimeSecond = value;
				}
			}
		}

		private void Start ()
		{
			GeneralObjectPool.Current.PushPrototype<Boss4MinionController> (boss4MinionController);
		}

		public void Update ()
		{
			if (attacking)
				return;

			if (ShouldAttack()) {
				GetTowers ();

				if (nearestTowers.Count > 0)
					StartCoroutine (CreateMinions (nearestTowers));
			}
			// MoveTowards clamps exactly at 0, which lets ShouldAttack compare with ==. It also
			// runs when no tower was found, so the search repeats every frame while the timer sits
			// at zero.
			timeTracking = Mathf.MoveTowards (timeTracking, 0f, Time.deltaTime);
		}

		public void OnDrawGizmosSelected ()
		{
			Gizmos.color = Color.red;
			Gizmos.DrawWireSphere (transform.position, parameter.SkillRange);
		}

		public override void OnAppear ()
		{
			base.OnAppear ();
			SetParameter ();
			// With activateAtStart the first attack may come on the first fast-enough frame;
			// otherwise a full cooldown passes first.
			timeTracking = activateAtStart ? 0f : parameter.CoolDownTimeSecond;
		}

		private void SetParameter ()
		{
			switch (EnemyModel.Level)
			{
				case 0:
					parameter = parameters1;
					break;
				case 1:
					parameter = parameters2;
					break;
				case 2:
					parameter = parameters3;
					break;
				default:
					throw new System.NotImplementedException ();
			}
		}

		private bool ShouldAttack ()
		{
			return timeTracking == 0f && EnemyModel.MovementController.Speed >= minSpeed;
		}

		private IEnumerator CreateMinions (List<TowerModel> towers)
		{
			attacking = true;
			onStartAttack.Dispatch ();
			EnemyModel.MovementController.AddStopMovingTime (attackAnimationDuration);
			float waitedTime = 0f;
			bool cancelAttack = false;
			// E.g. duration 1 and ratio 0.6 spawn minions after 0.6 s; at ratio 0 the loop is
			// skipped and they spawn without waiting.
			float timeToSpawn = attackAnimationDuration * attackAnimationDurationRatio;
			while (waitedTime < timeToSpawn)
			{
				yield return new WaitForEndOfFrame ();
				waitedTime += Time.deltaTime;
				// A drop below minSpeed cancels without spawning. timeTracking is left at zero, so
				// another try follows once speed recovers.
				if (EnemyModel.MovementController.Speed < minSpeed)
				{
					cancelAttack = true;
					onCancelAttack.Dispatch ();
					break;
				}
			}
			if (!cancelAttack)
			{
				EnemySoundManager.Current.PlaySkillSound (EnemyModel.Id);
				for (int i = 0; i < towers.Count; i++)
				{
					TowerModel tower = towers[i];
					var minion = GeneralObjectPool.Current.TakeInstanceByPrototype<Boss4MinionController> (boss4MinionController) as Boss4MinionController;
					minion.Init (transform, tower, reduceDamageBuffKey, parameter.ReduceDamagePercentage, parameter.SkillDurationTimeSecond);

					// Each launch is followed by a random pause; with the defaults 0 and 2, three
					// towers take up to about 6 s.
					yield return new WaitForSeconds (Random.Range (randomTimeDelayMin, randomTimeDelayMax));
				}
				// The cooldown starts only after the last minion's pause.
				timeTracking = parameter.CoolDownTimeSecond;
			}
			attacking = false;
			onFinishAttack.Dispatch ();
		}

		private void GetTowers ()
		{
			GameData.Instance.GetInRangeTowers (EnemyModel.CachedPosition, parameter.SkillRange, inRangeTowers);
			// Gets only not buffed towers
			inRangeTowerAvailable.Clear ();
			for (int i = 0; i < inRangeTowers.Count; i++)
			{
				TowerModel data = inRangeTowers[i];
				if (!data.BuffsHolder.ContainsBuffKey (reduceDamageBuffKey))
				{
					inRangeTowerAvailable.Add (data);
				}
			}
			// The filtered list, not inRangeTowers, feeds the nearest-tower selection, with
			// MinionAmount as the count to pick.
			GameData.Instance.GetNearestTowers (EnemyModel.CachedPosition, parameter.MinionAmount, inRangeTowerAvailable, nearestTowers, towersSquaredDistances);
		}

		public void OnDisable ()
		{
			// Deactivating the object stops a running CreateMinions before it clears this flag, so
			// the flag is reset here for reuse.
			attacking = false;
		}

		public void StopSkillImmediately (int cooldownIncreaseTime)
		{
			// E.g. 10 + 3 gives 13. A running CreateMinions is not stopped; if it completes, it
			// sets the timer back to CoolDownTimeSecond.
			timeTracking = parameter.CoolDownTimeSecond + cooldownIncreaseTime;
			Debug.Log ("After cooldown increase " + timeTracking);
		}
	}
}
