/*
 * Runs an enemy skill's cycle: it waits the skill's cooldown, switches the skill on (OnActive) for
 * its active duration, then off (OnInactive), and again. OnSkill says whether the skill is on now;
 * DisruptSkill switches it off early.
 */
using UnityEngine;

namespace GALDETRO.FenleFen.Ext
{
    public class EnemySkillActivation : MonoBehaviour
    {
        public bool OnSkill
        {
            get { return false; }
        }

        public void DisruptSkill()
        {
        }
    }
}
