/*
 * Flies its object from one point to another along a wandering path; the object's owner is told
 * when it arrives.
 */
using UnityEngine;

namespace Gameplay
{
    public class WildMover : MonoBehaviour
    {
        public void StartMoving(Vector3 from, Vector3 to)
        {
        }
    }
}
