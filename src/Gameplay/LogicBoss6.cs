/*
 * Sends pooled minions from firePos to the nearest towers in range, and each minion returns its
 * tower to the pool on arrival. Update counts a per-level cooldown down. At zero, while the enemy
 * moves at least minSpeed, GetTowers fills nearestTowers and Attack runs as a coroutine. The
 * attacking flag makes Update return early meanwhile, which freezes the cooldown and keeps
 * nearestTowers from being refilled while Attack loops over it. OnAppear must run first to pick
 * the level's Parameters and seed the timer.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GALDETRO.Core.Architecture;

namespace Gameplay
{
	public class LogicBoss6 : EnemyController
	{

		[SerializeField, Header ("Level paramerters")]
		private Parameters parameters1;

		[SerializeField]
		private Parameters parameters2;

		[SerializeField]
		private Parameters parameters3;

		private Parameters parameter;

		[SerializeField]
		private Transform firePos;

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
		[SerializeField, Space]
		private OrderedEventDispatcher onStartAttack = new OrderedEventDispatcher ();
		[SerializeField]
		private OrderedEventDispatcher onFinishAttack = new OrderedEventDispatcher ();
		[SerializeField]
		private OrderedEventDispatcher onCancelAttack = new OrderedEventDispatcher ();

		[SerializeField]
		private Boss6MinionController boss6MinionController;

		/// <summary>
		/// Seconds until the next attack. Zero means ready, and MoveTowards stops exactly there, so
		/// the == test holds.
		/// </summary>
		private float timeTracking;
		private List<TowerModel> inRangeTowers = new List<TowerModel> ();
		private List<TowerModel> nearestTowers = new List<TowerModel> ();
		private List<float> towersSquaredDistances = new List<float> ();
		private bool attacking;
		private string silentBuffKey = "Silent";

		/// <summary>
		/// Per-level settings. MaxTowers is passed as the number of nearest towers to pick.
		/// </summary>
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
			private int maxTowers;

			public int MaxTowers
			{
				get
				{
					return maxTowers;
				}
				set
				{
					maxTowers = value;
				}
			}

			[SerializeField]
			private float range;

			public float Range
			{
				get
				{
					return range;
				}
			}
		}


		private void Start ()
		{
			GeneralObjectPool.Current.PushPrototype<Boss6MinionController> (boss6MinionController);
		}

		public void Update ()
		{
			if (attacking)
				return;

			if (ShouldAttack ())
			{
				GetTowers ();

				if (nearestTowers.Count > 0)
					StartCoroutine (Attack ());
			}
			// Also runs when no tower was found, so while the timer sits at zero the search
			// repeats every frame.
			timeTracking = Mathf.MoveTowards (timeTracking, 0f, Time.deltaTime);
		}

		public override void OnAppear ()
		{
			base.OnAppear ();
			SetParameter ();
			attacking = false;
			// With activateAtStart the first attack may come on the first frame; otherwise a full
			// cooldown passes first.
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

		public void OnDrawGizmosSelected ()
		{
			Gizmos.color = Color.red;
			Gizmos.DrawWireSphere (transform.position, parameter.Range);
		}

		private bool ShouldAttack ()
		{
			return timeTracking == 0f && EnemyModel.MovementController.Speed >= minSpeed;
		}

		private IEnumerator Attack ()
		{
			GALDETRO.GALDETROLog.Log (string.Format ("LogicBoss6, attack {0} towers", nearestTowers.Count));

			attacking = true;
			onStartAttack.Dispatch ();
			EnemyModel.MovementController.AddStopMovingTime (attackAnimationDuration);
			float waitedTime = 0f;
			bool cancelAttack = false;
			// The wind-up waits the full attackAnimationDuration. A drop below minSpeed cancels it
			// without spawning and without resetting the timer, so another try follows when speed
			// recovers.
			while (waitedTime < attackAnimationDuration)
			{
				yield return new WaitForEndOfFrame ();
				waitedTime += Time.deltaTime;
				if (EnemyModel.MovementController.Speed < minSpeed)
				{
					cancelAttack = true;
					onCancelAttack.Dispatch ();
					break;
				}
			}
			if (!cancelAttack)
			{
				for (int i = 0; i < nearestTowers.Count; i++)
				{
					TowerModel tower = nearestTowers[i];
					// A tower sold or upgraded since GetTowers is back in its pool.
					if (!tower.IsBuilt)
						continue;
					// The skill sound plays once per minion.
					EnemySoundManager.Current.PlaySkillSound (EnemyModel.Id);
					var minion = GeneralObjectPool.Current.TakeInstanceByPrototype<Boss6MinionController> (boss6MinionController) as Boss6MinionController;
					minion.Init (firePos, tower);

					// Random pause between launches; with the defaults 0 and 2, three towers take
					// up to about 6 s.
					yield return new WaitForSeconds (Random.Range (randomTimeDelayMin, randomTimeDelayMax));
				}
				// Cleared only on success; after a cancel the list keeps its towers until
				// GetTowers runs again.
				nearestTowers.Clear ();
				timeTracking = parameter.CoolDownTimeSecond;
			}
			attacking = false;
			onFinishAttack.Dispatch ();
		}

		private void GetTowers ()
		{
			GameData.Instance.GetInRangeTowers (transform.position, parameter.Range, inRangeTowers);
			GameData.Instance.GetNearestTowers (transform.position, parameter.MaxTowers, inRangeTowers, nearestTowers, towersSquaredDistances);
		}

		public void StopSkillImmediately (int cooldownIncreaseTime)
		{
			// E.g. 8 + 2 gives 10. A running Attack is not stopped; if it succeeds, it sets the
			// timer back to CoolDownTimeSecond.
			timeTracking = parameter.CoolDownTimeSecond + cooldownIncreaseTime;
			Debug.Log ("After cooldown increase " + timeTracking);
		}
	}
}
