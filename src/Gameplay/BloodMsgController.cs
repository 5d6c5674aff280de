/*
 * A floating number over a hit enemy: the damage taken (doubled and marked on a critical hit) or a
 * word such as "miss" in a colour.
 */
using UnityEngine;

namespace Gameplay
{
    public class BloodMsgController : MonoBehaviour
    {
        public void Init(Vector3 position, int amount)
        {
        }

        public void Init(Vector3 position, int amount, bool isCritical)
        {
        }

        public void Init(Vector3 position, string text, Color color)
        {
        }
    }
}
