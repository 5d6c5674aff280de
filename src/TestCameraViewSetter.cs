/*
 * Moves a camera to a set position and field of view, run from the component's context menu in the
 * editor.
 */
using UnityEngine;

public class TestCameraViewSetter : MonoBehaviour {

    [SerializeField]
    private Camera camera;

    [SerializeField]
    private Vector3 desiredPosition;

    [SerializeField]
    private float DesiredFov;

    [ContextMenu("SetView")]
    public void SetView()
    {
        this.camera.transform.position = desiredPosition;
        this.camera.fieldOfView = DesiredFov;
    }
}
