/*
 * Abstract base for enemy skills that an assigned EnemySkillActivation drives, exposing their
 * cooldown and active durations and their activation hooks.
 */
using GALDETRO.FenleFen.Ext;
using UnityEngine;

namespace Gameplay
{
	public abstract class EnemySkill : EnemyController
	{
		public EnemySkillActivation EnemySkillActivation
		{
			get;
			set;
		}

		public abstract float CoolDownDuration
		{
			get;
		}

		public abstract float ActiveDuration
		{
			get;
		}

		public abstract bool OnActive ();
		public abstract void OnInactive ();
	}
}
