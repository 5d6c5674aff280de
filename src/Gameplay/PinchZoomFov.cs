/*
 * Zooms the camera with a two-finger pinch by changing its field of view: fingers moving apart
 * narrow it (zoom in), no further in than minFov; fingers moving together widen it, no further out
 * than the field of view the scene gives the camera.
 */
using UnityEngine;

namespace Gameplay
{
    public class PinchZoomFov : MonoBehaviour
    {
        /// <summary>Degrees of field of view per pixel of change in the distance between the fingers.</summary>
        const float DegreesPerPixel = 0.1f;

        public float minFov;
        private Camera view;
        private float maxFov;

        void Awake()
        {
            view = GetComponent<Camera>();
            maxFov = view.fieldOfView;
        }

        void Update()
        {
            if (Input.touchCount < 2)
            {
                return;
            }
            Touch first = Input.GetTouch(0);
            Touch second = Input.GetTouch(1);
            float lastDistance = Vector2.Distance(first.position - first.deltaPosition, second.position - second.deltaPosition);
            float change = Vector2.Distance(first.position, second.position) - lastDistance;
            view.fieldOfView = Mathf.Clamp(view.fieldOfView - change * DegreesPerPixel, minFov, maxFov);
        }
    }
}
