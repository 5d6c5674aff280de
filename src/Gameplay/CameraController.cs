/*
 * Moves the camera within bounds derived from the map size and the narrowest field of view, shakes
 * it with DOTween, and tweens it to requested positions. Start computes the bounds, and only after
 * that does Update clamp the position every frame, pinning z at -10. MoveToPosition disables pinch
 * zoom for the length of the tween and re-enables it when the tween completes.
 */
using DG.Tweening;
using UnityEngine;

namespace Gameplay
{
    public class CameraController : SingletonMonoBehaviour<CameraController>
    {
        [SerializeField]
        [Header("Camera boundary")]
        private float xMin;

        [SerializeField]
        [Header("Camera boundary")]
        private float xMax;

        [Header("Camera boundary")]
        [SerializeField]
        private float yMin;

        [Header("Camera boundary")]
        [SerializeField]
        private float yMax;

        /// <summary>
        /// Set by Shake and ShakeBig, and cleared only by EndShake when the shake tween completes.
        /// </summary>
        [HideInInspector]
        public bool isShaking = false;
        public bool snapping = false;

        private PinchZoomFov pinchZoomFov;
        private bool updateCameraSize = false;

        public float duration = 1.0f;
        public Vector3 streng = Vector3.one;
        public int vibro = 10;
        public float randomness = 90;

        /// <summary>
        /// World-space map extents that CalculateSize subtracts the view size from to get the clamp
        /// bounds.
        /// </summary>
        private float mapHeight = 9.6f;
        private float mapWidth = 12.8f;

        [ContextMenu("Shake")]
        public void Shake()
        {
            isShaking = true;
            transform.DOShakePosition(duration, streng, vibro, randomness, snapping).OnComplete(EndShake);
        }

        public void ShakeBig()
        {
            isShaking = true;
            // Uses twice the strength, over two seconds instead of duration.
            transform.DOShakePosition(2, 2 * streng, vibro, randomness, snapping).OnComplete(EndShake);
        }

        void EndShake(){
            isShaking = false;
        }

        void Awake()
        {
            pinchZoomFov = GetComponent<PinchZoomFov>();
        }

        void Start()
        {
            pinchZoomFov.enabled = true;
            CalculateSize();
        }

        void Update()
        {
            // Stays false until CalculateSize runs in Start, so no clamping happens before the
            // bounds exist.
            if (!updateCameraSize)
            {
                return;
            }
            transform.position = new Vector3(
                Mathf.Clamp(transform.position.x, xMin, xMax),
                Mathf.Clamp(transform.position.y, yMin, yMax),
                -10
            );
        }

        private void CalculateSize()
        {
            // Example: minFov 30 gives 20 * tan(15°) ≈ 5.36; with aspect 1.5 the width term is ≈
            // 8.04, so xMax ≈ (12.8 − 8.04) / 2 ≈ 2.38 and yMax ≈ (9.6 − 5.36) / 2 ≈ 2.12.
            float viewHeight = 20 * Mathf.Tan(pinchZoomFov.minFov * 0.5f * Mathf.Deg2Rad);
            // The visible width at that height.
            float viewWidth = viewHeight * Camera.main.aspect;

            xMax = (mapWidth - viewWidth) / 2;
            xMin = -xMax;

            yMax = (mapHeight - viewHeight) / 2;
            yMin = -yMax;
            updateCameraSize = true;
        }

        public void MoveToPosition(Vector3 pos, float time)
        {
            transform.DOLocalMove(pos, time).OnComplete(OnMoveComplete);
            // Update keeps clamping during the move, so the camera cannot leave the bounds even
            // when pos lies outside them.
            pinchZoomFov.enabled = false;
        }

        public void OnMoveComplete()
        {
            pinchZoomFov.enabled = true;
        }
    }
}
