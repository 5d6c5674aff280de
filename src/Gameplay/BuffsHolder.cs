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

        private readonly Dictionary<string, Buff> buffs = new Dictionary<string, Buff>();
        private readonly Dictionary<string, float> timesLeft = new Dictionary<string, float>();

        private void Update()
        {
            foreach (string key in new List<string>(timesLeft.Keys))
            {
                timesLeft[key] -= Time.deltaTime;
                if (timesLeft[key] <= 0)
                {
                    Remove(key);
                }
            }
        }

        public void AddBuff(string key, Buff buff, BuffStackLogic valueStackLogic, BuffStackLogic durationStackLogic)
        {
            Buff old;
            if (buffs.TryGetValue(key, out old))
            {
                buff = new Buff(buff.IsPositive, Choose(valueStackLogic, old.Value, buff.Value), buff.Duration);
                timesLeft[key] = Choose(durationStackLogic, timesLeft[key], buff.Duration);
            }
            else
            {
                timesLeft[key] = buff.Duration;
            }
            buffs[key] = buff;
            OnBuffValueChanged?.Invoke(key, true);
        }

        private static float Choose(BuffStackLogic logic, float a, float b)
        {
            return logic == BuffStackLogic.ChooseMax ? Mathf.Max(a, b) : Mathf.Min(a, b);
        }

        private void Remove(string key)
        {
            if (buffs.Remove(key))
            {
                timesLeft.Remove(key);
                OnBuffValueChanged?.Invoke(key, false);
            }
        }

        public void RemoveBuffs(IEnumerable<string> keys)
        {
            foreach (string key in new List<string>(keys))
            {
                Remove(key);
            }
        }

        /// <summary>Removes every buff that helps its holder (true) or every one that hurts it (false).</summary>
        public void RemoveBuffs(bool isPositive)
        {
            List<string> keys = new List<string>();
            foreach (KeyValuePair<string, Buff> pair in buffs)
            {
                if (pair.Value.IsPositive == isPositive) keys.Add(pair.Key);
            }
            RemoveBuffs(keys);
        }

        /// <summary>Sum of the values held under the given keys.</summary>
        public float GetBuffsValue(IEnumerable<string> keys)
        {
            float sum = 0f;
            foreach (string key in keys)
            {
                Buff buff;
                if (buffs.TryGetValue(key, out buff)) sum += buff.Value;
            }
            return sum;
        }

        public bool TryGetBuffValue(string key, out float value)
        {
            Buff buff;
            bool found = buffs.TryGetValue(key, out buff);
            value = found ? buff.Value : 0f;
            return found;
        }

        public bool ContainsBuffKey(string key)
        {
            return buffs.ContainsKey(key);
        }

        public void ResetBuffs()
        {
            RemoveBuffs(new List<string>(buffs.Keys));
        }
    }
}
