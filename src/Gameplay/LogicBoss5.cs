/*
 * Speed-boost skill whose on/off state is held by EnemySkillActivation. OnAppear picks the level's
 * Parameters, which also supply the durations the base class exposes. TryAddBuffBoss5 adds the
 * "Boss5" buff only while the skill is on, and TryRemoveBuffBoss5 removes it only while it is off.
 * Initialize hooks buff changes so that losing the buff disrupts the skill.
 */
using UnityEngine;

namespace Gameplay
{
	public class LogicBoss5 : EnemySkill
	{
		[SerializeField, Header ("Level paramerters")]
		private Parameters parameters1;
		[SerializeField]
		private Parameters parameters2;
		[SerializeField]
		private Parameters parameters3;

		public override float ActiveDuration
		{
			get
			{
				return parameter.ActiveDuration;
			}
		}

		public override float CoolDownDuration
		{
			get
			{
				return parameter.CoolDownDuration;
			}
		}

		private Parameters parameter;

		[System.Serializable]
		private struct Parameters
		{
			[SerializeField]
			private float coolDownDuration;

			public float CoolDownDuration
			{
				get
				{
					return coolDownDuration;
				}
			}

			[SerializeField]
			private float activeDuration;

			public float ActiveDuration
			{
				get
				{
					return activeDuration;
				}
			}

			[SerializeField]
			private float buffSpeedInPixel;

			public float BuffSpeed
			{
				get
				{
					// Divides the serialized value by 100, e.g. 50 becomes 0.5.
					return buffSpeedInPixel / 100f;
				}
			}
		}

		public override bool OnActive ()
		{
			// Always reports success; the buff itself is applied through TryAddBuffBoss5.
			return true;
		}

		public override void OnInactive ()
		{

		}

		public void TryAddBuffBoss5 ()
		{
			if (!EnemySkillActivation.OnSkill)
				return;

			// The buff lasts one second longer than the active window, e.g. 4 s active gives a 5 s
			// buff.
			EnemyModel.BuffsHolder.AddBuff ("Boss5",
				new Buff (true, parameter.BuffSpeed, parameter.ActiveDuration + 1f),
				BuffStackLogic.ChooseMax, BuffStackLogic.ChooseMax);

			EnemySoundManager.Current.PlaySkillSound (EnemyModel.Id);
		}

		public void TryRemoveBuffBoss5 ()
		{
			if (EnemySkillActivation.OnSkill)
				return;

			EnemyModel.BuffsHolder.RemoveBuffs (new string[] {"Boss5"});
		}

		public override void OnAppear ()
		{
			SetParameter ();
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

		public override void Initialize ()
		{
			EnemyModel.BuffsHolder.OnBuffValueChanged += BuffsHolder_OnBuffValueChanged;
		}

		private void BuffsHolder_OnBuffValueChanged (string buffKey, bool added)
		{
			if (!added && buffKey == "Boss5")
			{
				//Skill active -> buff removed: Disrupt skill
				EnemySkillActivation.DisruptSkill ();
			}
		}
	}
}
