/*
 * Runs an enemy skill's cycle: it waits the skill's cooldown, switches the skill on (OnActive) for
 * its active duration, then off (OnInactive), and again. OnSkill says whether the skill is on now;
 * DisruptSkill switches it off early. The skill's start and end are also raised as events.
 */
using GALDETRO.Core.Architecture;
using Gameplay;
using UnityEngine;

namespace GALDETRO.FenleFen.Ext
{
    public class EnemySkillActivation : MonoBehaviour
    {
        [SerializeField] private EnemySkill skill;
        [SerializeField] private OrderedEventDispatcher onSkillStart = new OrderedEventDispatcher();
        [SerializeField] private OrderedEventDispatcher onSkillFinish = new OrderedEventDispatcher();

        private bool onSkill;
        private float timeTracking;

        public bool OnSkill
        {
            get { return onSkill; }
        }

        private void Awake()
        {
            skill.EnemySkillActivation = this;
        }

        private void OnEnable()
        {
            onSkill = false;
            timeTracking = 0;
        }

        private void Update()
        {
            timeTracking += Time.deltaTime;
            if (!onSkill && timeTracking >= skill.CoolDownDuration)
            {
                timeTracking = 0;
                if (skill.OnActive())
                {
                    onSkill = true;
                    onSkillStart.Dispatch();
                }
            }
            else if (onSkill && timeTracking >= skill.ActiveDuration)
            {
                DisruptSkill();
            }
        }

        public void DisruptSkill()
        {
            if (!onSkill)
            {
                return;
            }
            onSkill = false;
            timeTracking = 0;
            skill.OnInactive();
            onSkillFinish.Dispatch();
        }
    }
}
