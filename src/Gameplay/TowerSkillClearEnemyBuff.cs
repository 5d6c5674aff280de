/*
 * Removes an enemy's buffs with RemoveBuffs(true) and asks any StopSkillImmediately receiver on it
 * to halt its skill.
 */
using UnityEngine;

namespace Gameplay
{
    public class TowerSkillClearEnemyBuff : MonoBehaviour
    {
        public void ClearEnemyBuff(EnemyModel enemy)
        {
            enemy.BuffsHolder.RemoveBuffs(true);
            enemy.SendMessage("StopSkillImmediately", 0, SendMessageOptions.DontRequireReceiver);
        }

    }

}
