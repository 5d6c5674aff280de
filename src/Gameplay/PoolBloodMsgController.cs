/*
 * Pool of the floating damage numbers, cloned from the prototype as needed.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

namespace Gameplay
{
    /// <summary>
    /// Reuses damage-number objects: Get takes the most recently freed one or clones the prototype
    /// under this object, and shows it; Push hides one and marks it free; Reload returns every one
    /// still shown.
    /// </summary>
    public class PoolBloodMsgController : SingletonMonoBehaviour<PoolBloodMsgController>
    {
        [SerializeField]
        private BloodMsgController prototype;

        private readonly List<BloodMsgController> free = new List<BloodMsgController>();
        /// <summary>
        /// Every clone ever made, free or not, so Reload can find those still on screen; free holds
        /// only the hidden ones ready for reuse.
        /// </summary>
        private readonly List<BloodMsgController> all = new List<BloodMsgController>();

        public BloodMsgController Get()
        {
            BloodMsgController message;
            if (free.Count > 0)
            {
                message = free[free.Count - 1];
                free.RemoveAt(free.Count - 1);
            }
            else
            {
                message = Instantiate(prototype, transform);
                all.Add(message);
            }
            message.gameObject.SetActive(true);
            return message;
        }

        public void Push(BloodMsgController message)
        {
            message.gameObject.SetActive(false);
            // The check stops a message pushed twice from being listed twice and handed out to two
            // callers at once.
            if (!free.Contains(message))
            {
                free.Add(message);
            }
        }

        /// <summary>Takes every number back when the battle restarts.</summary>
        public void Reload()
        {
            foreach (BloodMsgController message in all)
            {
                if (message.gameObject.activeSelf)
                {
                    // Stops the DOTween tweens on its transform so an unfinished animation does
                    // not keep moving it after it is reused.
                    message.transform.DOKill();
                    Push(message);
                }
            }
        }
    }
}
