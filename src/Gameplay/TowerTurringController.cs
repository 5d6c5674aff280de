/*
 * Rotates the gun around Z on every unpaused frame. Speed is added once when isTurringAllTime is
 * set and once more while enabled, so with both set it spins twice as fast.
 */
using UnityEngine;

namespace Gameplay
{
    public class TowerTurringController : MonoBehaviour
    {
        public float speed = 1f;
        public bool isTurringAllTime;
        public Transform gun;
        private bool isEnable;

        private void Update()
        {
            if (!GameData.Instance.IsPause) Turring();
        }

        private void Turring()
        {
            float angleStep = 0;
            if (isTurringAllTime)
            {
                angleStep += speed;
            }
            if (isEnable)
            {
                angleStep += speed;
            }
            if (angleStep > 0)
            {
                // For example, speed 1 with both flags set adds 2 degrees per frame, so the rate
                // depends on frame rate.
                gun.eulerAngles += new Vector3(0, 0, angleStep);
            }
        }

        public void EnableTurring()
        {
            if (!isEnable) isEnable = true;
        }

        public void DisableTurring()
        {
            if (isEnable) isEnable = false;
        }
    }
}
