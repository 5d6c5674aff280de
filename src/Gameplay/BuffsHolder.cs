/*
 * The buffs currently on a tower or an enemy, one per key. A buff added under a key that holds one
 * is combined with it by the given stack logic, and it ends when its duration runs out;
 * OnBuffValueChanged reports each key added (true) or removed (false).
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Gameplay
{
    public class BuffsHolder : MonoBehaviour
    {
        public event Action<string, bool> OnBuffValueChanged;

        public void AddBuff(string key, Buff buff, BuffStackLogic valueStackLogic, BuffStackLogic durationStackLogic)
        {
        }

        public void RemoveBuffs(IEnumerable<string> keys)
        {
        }

        /// <summary>Removes every buff that helps its holder (true) or every one that hurts it (false).</summary>
        public void RemoveBuffs(bool isPositive)
        {
        }

        /// <summary>Sum of the values held under the given keys.</summary>
        public float GetBuffsValue(IEnumerable<string> keys)
        {
            return 0f;
        }

        public bool TryGetBuffValue(string key, out float value)
        {
            value = 0f;
            return false;
        }

        public bool ContainsBuffKey(string key)
        {
            return false;
        }

        public void ResetBuffs()
        {
        }
    }
}
