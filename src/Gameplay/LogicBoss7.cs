/*
 * Repeatedly gives this enemy an armour buff and an ignore-slow buff on a per-level cooldown, with
 * an effect and a sound. OnAppear picks the level's Parameters, seeds the timer, enables the cycle
 * and applies ignore-slow at once. Update counts timeTracking down and at zero calls
 * BuffSpecialAbilities, which restarts the timer and adds the buffs unless an earlier activation
 * is still within ActivationTimeSecond. Coroutines later hide the effect and clear isSkilling.
 * OnDisable stops them and halts the cycle until the next OnAppear.
 */
using UnityEngine;
using System.Collections;

namespace Gameplay
{
	public class LogicBoss7 : EnemyController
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

		[SerializeField]
		private float timeIgnoreSlowSecond;

		[SerializeField]
		private bool activateAtStart;

		private float timeTracking;
		private bool isActiveSkill;
		/// <summary>
		/// True from a buff activation until ActivationTimeSecond has passed. While it is true, a
		/// new activation only replays the effect and the sound.
		/// </summary>
		private bool isSkilling;
		private bool isCooldowning;

		[Header ("Effect buff")]
		private string perfectDefenseBuffKey = "PerfectDefense";
		private string ignoreSlowBuffKey = "IgnoreSlowBuffs";

		private void Update ()
		{
			if (!isActiveSkill)
				return;
			if (timeTracking == 0f)
			{
				BuffSpecialAbilities ();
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
			timeTracking = activateAtStart ? 0f : parameter.CoolDownTimeSecond;
			buffEffect.SetActive (false);
			isSkilling = false;
			isCooldowning = false;
			isActiveSkill = true;
			BuffIgnoreSlow ();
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

		private void BuffSpecialAbilities ()
		{
			isCooldowning = true;
			buffEffect.SetActive (true);
			EnemySoundManager.Current.PlaySkillSound (EnemyModel.Id);
			// E.g. ActivationTimeSecond 3 and CoolDownTimeSecond 10: buffs at 0 s, isSkilling
			// cleared at 3 s, buffs again at 10 s. If activation outlasted the cooldown, the next
			// trigger would skip the buffs.
			if (!isSkilling)
			{
				BuffArmor ();
				BuffIgnoreSlow ();
				isSkilling = true;
			}
			timeTracking = parameter.CoolDownTimeSecond;
		}

		private void BuffArmor ()
		{
			bool isBuff = true;
			EnemyModel.BuffsHolder.AddBuff (perfectDefenseBuffKey, new Buff (isBuff, parameter.Armor, parameter.ActivationTimeSecond), BuffStackLogic.ChooseMax, BuffStackLogic.ChooseMax);
			// Coroutines cannot start on an inactive object, so the timed resets run only while it
			// is active.
			if (gameObject.activeSelf)
			{
				StartCoroutine ("DisplayEffect");
				StartCoroutine (DeActivateArmor ());
				StartCoroutine (CoolDownSkill ());
			}
		}

		private void BuffIgnoreSlow ()
		{
			bool isBuff = true;
			// Lasts timeIgnoreSlowSecond, which is the same at every level.
			EnemyModel.BuffsHolder.AddBuff (ignoreSlowBuffKey, new Buff (isBuff, parameter.Armor, timeIgnoreSlowSecond), BuffStackLogic.ChooseMax, BuffStackLogic.ChooseMax);
		}

		private IEnumerator DisplayEffect ()
		{
			yield return new WaitForSeconds (parameter.ActivationTimeSecond);
			buffEffect.SetActive (false);
		}

		private IEnumerator DeActivateArmor ()
		{
			yield return new WaitForSeconds (parameter.ActivationTimeSecond);
			isSkilling = false;
		}

		private IEnumerator CoolDownSkill ()
		{
			yield return new WaitForSeconds (parameter.CoolDownTimeSecond);
			isCooldowning = false;
		}

		public void DeActivatedArmor ()
		{
			// Ends the skilling state and hides the effect, so the next activation adds the buffs
			// again.
			isSkilling = false;
			StopCoroutine ("DisplayEffect");
			buffEffect.SetActive (false);
		}

		[System.Serializable]
		private struct Parameters
		{
			[SerializeField]
			private float armor;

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
		}

		public void OnDisable ()
		{
			StopAllCoroutines ();
			isSkilling = false;
			isCooldowning = false;
			isActiveSkill = false;
		}

		public void StopSkillImmediately (int cooldownIncreaseTime)
		{
			DeActivatedArmor ();
			// E.g. cooldown 10 with an increase of 5 sets the timer to 15.
			timeTracking = parameter.CoolDownTimeSecond + cooldownIncreaseTime;
			Debug.Log ("After cooldown increase " + timeTracking);
		}
	}
}
