/*
 * Gives the enemy a timed armour buff once its health falls below a per-level percentage, then
 * repeats it on cooldown. The cycle stays dormant until ActivatePerfectDefense runs, either
 * directly or from CheckSkillCondition. The first activation fires at once unless a cooldown is
 * running. After that, Update counts timeTracking down and fires PerfectDefense at zero, while
 * coroutines clear isSkilling after ActivationTimeSecond and isCooldowning after the cooldown.
 * OnAppear resets everything for a reused enemy and must come first.
 */
using UnityEngine;
using System.Collections;

namespace Gameplay
{
	public class LogicEnemyPerfectDefense : EnemyController
	{
		[SerializeField]
		private GameObject buffEffect;

		[SerializeField, Header ("Level paramerters")]
		private Parameters parameters1;

		[SerializeField]
		private Parameters parameters2;

		[SerializeField]
		private Parameters parameters3;

		private Parameters parameter;

		private float timeTracking;
		private bool isActiveSkill;
		private bool isSkilling;
		private bool isCooldowning;
		private float originHealth;
		private float currentHealth;
		private EnemyHealthController enemyHealthController;
		private Coroutine coolDownCoroutine;

		[Header ("Effect buff")]
		private string perfectDefenseBuffKey = "PerfectDefense";

		private void Awake ()
		{
			enemyHealthController = GetComponent<EnemyHealthController> ();
		}

		private void Update ()
		{
			if (!isActiveSkill)
				return;
			if (timeTracking == 0f)
			{
				PerfectDefense ();
			}
			else
			{
				timeTracking = Mathf.MoveTowards (timeTracking, 0f, Time.deltaTime);
			}
		}

		public override void OnAppear ()
		{
			base.OnAppear ();
			SetParameter ();
			timeTracking = parameter.CoolDownTimeSecond;
			buffEffect.SetActive (false);
			originHealth = EnemyModel.OrginalParameter.health;
			isActiveSkill = false;
			isSkilling = false;
			isCooldowning = false;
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

		public void CheckSkillCondition ()
		{
			currentHealth = enemyHealthController.CurrentHealth;
			// E.g. HPrequire 30 and original health 1000: at 250 health, 0.25 < 0.3, so the skill
			// activates unless a buff window is already running.
			if (currentHealth / originHealth < parameter.HPrequire / 100f && !isSkilling)
			{
				ActivatePerfectDefense ();
			}
		}

		private void PerfectDefense ()
		{
			isSkilling = true;
			isCooldowning = true;
			buffEffect.SetActive (true);
			EnemySoundManager.Current.PlaySkillSound (EnemyModel.Id);
			bool isBuff = true;
			EnemyModel.BuffsHolder.AddBuff (perfectDefenseBuffKey, new Buff (isBuff, parameter.Armor, parameter.ActivationTimeSecond), BuffStackLogic.ChooseMax, BuffStackLogic.ChooseMax);

			// Must be set before CoolDownSkill starts, because that coroutine waits the value it
			// finds at start.
			timeTracking = parameter.CoolDownTimeSecond;
			if (gameObject.activeSelf)
			{
				StartCoroutine ("DisplayEffect");
				StartCoroutine (DeActivatePerfectDefense ());
				coolDownCoroutine = StartCoroutine (CoolDownSkill ());
			}
		}

		private IEnumerator DisplayEffect ()
		{
			// The effect is hidden after a fixed 2.5 s, whatever ActivationTimeSecond is.
			yield return new WaitForSeconds (2.5f);
			buffEffect.SetActive (false);
		}

		public void ActivatePerfectDefense ()
		{
			isActiveSkill = true;
			// Later calls during a cooldown only keep the cycle enabled; Update fires the next
			// buff when the timer reaches zero.
			if (!isCooldowning)
			{
				PerfectDefense ();
			}
		}

		private IEnumerator DeActivatePerfectDefense ()
		{
			yield return new WaitForSeconds (parameter.ActivationTimeSecond);
			isSkilling = false;
		}

		private IEnumerator CoolDownSkill ()
		{
			// WaitForSeconds reads timeTracking once, when the coroutine starts. That is
			// CoolDownTimeSecond after PerfectDefense, or the increased value after
			// StopSkillImmediately.
			yield return new WaitForSeconds (timeTracking);
			isCooldowning = false;
		}

		public void DeActivatedPerfectDefense ()
		{
			// Does nothing before the skill has been activated.
			if (isActiveSkill)
			{
				isSkilling = false;
				StopCoroutine ("DisplayEffect");
				buffEffect.SetActive (false);
			}
		}

		[System.Serializable]
		private struct Parameters
		{
			[SerializeField]
			private float hPrequire;

			public float CoolDownTimeSecond
			{
				get
				{
					return coolDownTimeSecond;
				}
				private set
				{
					coolDownTimeSecond = value;
				}
			}

			[SerializeField]
			private float armor;

			[SerializeField]
			private float coolDownTimeSecond;

			public float ActivationTimeSecond
			{
				get
				{
					return activationTimeSecond;
				}
				private set
				{
					activationTimeSecond = value;
				}
			}

			[SerializeField]
			private float activationTimeSecond;

			public float Armor
			{
				get
				{
					return armor;
				}
				private set
				{
					armor = value;
				}
			}

			public float HPrequire
			{
				get
				{
					return hPrequire;
				}
				private set
				{
					hPrequire = value;
				}
			}
		}

		public void OnDisable ()
		{
			StopAllCoroutines ();
			isActiveSkill = false;
			isSkilling = false;
			isCooldowning = false;
		}

		public void StopSkillImmediately (int cooldownIncreaseTime)
		{
			DeActivatedPerfectDefense ();
			timeTracking = parameter.CoolDownTimeSecond + cooldownIncreaseTime;
			// E.g. cooldown 8 plus 4 gives 12. The previous cooldown coroutine is replaced, so
			// isCooldowning stays true for the full 12 s and blocks an immediate
			// ActivatePerfectDefense.
			isCooldowning = true;
			if (coolDownCoroutine != null)
				StopCoroutine (coolDownCoroutine);
			coolDownCoroutine = StartCoroutine (CoolDownSkill ());
		}
	}
}
