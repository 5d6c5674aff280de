/*
 * On start and on every gameplay reload, waits briefly, finds the object tagged MapZoomPosition,
 * and has CameraController tween the camera there while setting the field of view to the zoom
 * amount. A reload first restores the position and field of view recorded in Awake. The reload
 * handler is unsubscribed in OnDestroy.
 */
using UnityEngine;

namespace Gameplay
{
    public class CameraLogicMoveToSpawnPos : MonoBehaviour {

        float zoomAmount;
        float zoomAmountOrigin;
        [SerializeField]
        float movingDuration;
        Transform zoomPosition;
        Vector3 originalPosition;

    	// Use this for initialization
    	void Awake () 
        {
            originalPosition = gameObject.transform.position;
            zoomAmountOrigin = Camera.main.fieldOfView;
        }

        void Start () 
        {
            zoomAmount = GetComponent<PinchZoomFov>().minFov;
            // FindZoomPosition runs after one second, or 1.5 seconds after a reload; if no object
            // carries the tag by then, the camera stays where it is.
            Invoke("FindZoomPosition", 1);
            SingletonMonoBehaviour<GameplayManager>.Instance.OnReloadEvent += Instance_OnReloadEvent;
    	}

        void Instance_OnReloadEvent()
        {
            ResetPosition();
            Invoke("FindZoomPosition", 1.5f);
        }

        void ResetPosition()
        {
            Camera.main.fieldOfView = zoomAmountOrigin;
            gameObject.transform.position = originalPosition;
        }

        void FindZoomPosition()
        {
            GameObject obj = GameObject.FindGameObjectWithTag("MapZoomPosition");
            if (obj != null)
            {
                zoomPosition = obj.transform;
                ZoomToPosition();
            }
        }

        void ZoomToPosition()
        {
            SingletonMonoBehaviour<CameraController>.Instance.MoveToPosition(
                new Vector3(zoomPosition.position.x, zoomPosition.position.y, -10),
                movingDuration
            );
            // The max delta equals the whole difference, so when the current field of view is at
            // or above zoomAmount it jumps straight there: 60 toward 40 with delta 20 gives 40.
            Camera.main.fieldOfView = Mathf.MoveTowards(Camera.main.fieldOfView, zoomAmount, Camera.main.fieldOfView - zoomAmount);
        }

        public void OnDestroy()
        {
            SingletonMonoBehaviour<GameplayManager>.Instance.OnReloadEvent -= Instance_OnReloadEvent;
        }
    }
}
