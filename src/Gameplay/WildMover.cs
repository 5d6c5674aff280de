/*
 * Flies its object from one point to another along a wandering path; the object's owner is told
 * when it arrives.
 */
using System.Collections;
using GALDETRO.Core.Architecture;
using UnityEngine;

namespace Gameplay
{
    public class WildMover : MonoBehaviour
    {
        [SerializeField] private float speed = 3f;
        [SerializeField] private float wander = 1f;
        [SerializeField] private OrderedEventDispatcher onFinish = new OrderedEventDispatcher();

        public void StartMoving(Vector3 from, Vector3 to)
        {
            StopAllCoroutines();
            StartCoroutine(Move(from, to));
        }

        /// <summary>Follows a curve bent through a random point near the middle of the way.</summary>
        private IEnumerator Move(Vector3 from, Vector3 to)
        {
            Vector3 bend = (from + to) / 2 + (Vector3)(Random.insideUnitCircle * wander);
            float duration = Mathf.Max(Vector3.Distance(from, to) / speed, 0.1f);
            float t = 0;
            transform.position = from;
            while (t < 1)
            {
                yield return null;
                t = Mathf.MoveTowards(t, 1, Time.deltaTime / duration);
                transform.position = Vector3.Lerp(Vector3.Lerp(from, bend, t), Vector3.Lerp(bend, to, t), t);
            }
            onFinish.Dispatch();
        }
    }
}
