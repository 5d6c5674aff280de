/*
 * Base MonoBehaviour of the project's components. CustomInvoke runs a method after a delay in
 * scaled time, as Unity's Invoke does, but takes the method itself rather than its name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MyCustom
{
    public class CustomMonoBehaviour : MonoBehaviour
    {
        private readonly Dictionary<Action, List<Coroutine>> pendingInvokes = new Dictionary<Action, List<Coroutine>>();

        public void CustomInvoke(Action action, float delay)
        {
            List<Coroutine> list;
            if (!pendingInvokes.TryGetValue(action, out list))
            {
                list = new List<Coroutine>();
                pendingInvokes[action] = list;
            }
            Coroutine routine = null;
            routine = StartCoroutine(InvokeAfter(action, delay, () => list.Remove(routine)));
            if (routine != null)
            {
                list.Add(routine);
            }
        }

        /// <summary>Cancels the pending calls of one method.</summary>
        public void CustomCancelInvoke(Action action)
        {
            List<Coroutine> list;
            if (pendingInvokes.TryGetValue(action, out list))
            {
                foreach (Coroutine routine in list)
                {
                    StopCoroutine(routine);
                }
                list.Clear();
            }
        }

        /// <summary>Cancels every pending call.</summary>
        public void CustomCancelInvoke()
        {
            foreach (Action action in new List<Action>(pendingInvokes.Keys))
            {
                CustomCancelInvoke(action);
            }
        }

        private IEnumerator InvokeAfter(Action action, float delay, Action done)
        {
            if (delay > 0f)
            {
                yield return new WaitForSeconds(delay);
            }
            done();
            action();
        }
    }
}
