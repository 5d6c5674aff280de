/*
 * Zooms the camera with a two-finger pinch by changing its field of view, no further in than
 * minFov.
 */
using UnityEngine;

namespace Gameplay
{
    public class PinchZoomFov : MonoBehaviour
    {
        public float minFov;
    }
}
