/*
 * Drives the main camera from touches: one finger pans it, and two or more fingers pinch-zoom it
 * by moving it along its forward axis. Both paths end in FixBorder, which clamps x and y so the
 * view, computed from field of view and distance, stays inside a widthBG by heightBG background
 * centered on the origin. Touch handling is skipped while the game is over or the player is
 * buying.
 */
using UnityEngine;
public class PinchZoom : TouchLogic
{
    private Vector2 currTouch1 = Vector2.zero;
    private Vector2 lastTouch1 = Vector2.zero;

    private Vector2 currTouch2 = Vector2.zero;
    private Vector2 lastTouch2 = Vector2.zero;

    private float currDist;
    private float lastDist;
    private float zoomFactor;

    public float zoomSpeed = 5f;
    private float ratioScreen;

    public float heightBG = 7.68f;
    public float widthBG = 10.24f;
    public float intialZ = -10;
    public float maxZ = -5;
    public float minZ = -10;

    void Start()
    {
        // The aspect ratio is read once at start. FixBorder uses it to turn the visible
        // half-height into the visible half-width.
        ratioScreen = (float)Screen.width / (float)Screen.height;
    }
    public override void OnTouchMovedAnywhere()
    {
        if (Gameplay.GameData.Instance.IsGameOver)
            return;
        if (Gameplay.GameData.Instance.IsBuying)
            return;
        if (Gameplay.GameData.Instance.IsMovingSpecialWeapon)
            return;
        if (SingletonMonoBehaviour<Gameplay.GroupChooseController>.Instance.isAction) return;
        if (Input.touchCount == 1)
            Move();
        else
            Zoom();
    }
    public override void OnTouchStayedAnywhere()
    {
        if (Gameplay.GameData.Instance.IsGameOver)
            return;
        if (Gameplay.GameData.Instance.IsBuying)
            return;
        if (Input.touchCount == 1)
            Move();
        else
            Zoom();
    }
    private void Zoom()
    {
        //check touch
        switch (currTouch)
        {
            case 0:
                currTouch1 = Input.GetTouch(0).position;
                lastTouch1 = currTouch1 - Input.GetTouch(0).deltaPosition;

                break;
            case 1:
                currTouch2 = Input.GetTouch(1).position;
                lastTouch2 = currTouch2 - Input.GetTouch(1).deltaPosition;

                break;
        }

        //update distand touch
        if (currTouch >= 1)
        {
            currDist = Vector2.Distance(currTouch1, currTouch2);
            lastDist = Vector2.Distance(lastTouch1, lastTouch2);

        }
        else
        {
            currDist = 0;
            lastDist = 0;
        }
        // Distance shrinking between frames gives a positive factor and growing gives a negative
        // one, clamped to -30..30. For example, lastDist 100 and currDist 140 give -40, which
        // clamps to -30 before scaling by zoomSpeed and frame time. When currTouch is 0 both
        // distances are 0, so the camera stays put.
        zoomFactor = Mathf.Clamp((lastDist - currDist), -30, 30);
        Singleton<TestConfig>.Instance.ZoomFactor = zoomFactor;

        Camera.main.transform.Translate(Vector3.forward * zoomFactor * zoomSpeed * Time.unscaledDeltaTime);

        Vector3 positionCamera = Camera.main.transform.position;
        if (positionCamera.z > maxZ)
        {
            positionCamera.z = maxZ;
        }
        else if (positionCamera.z < minZ)
        {
            positionCamera.z = minZ;
        }
        Camera.main.transform.position = positionCamera;
        //fix border  
        FixBorder();
    }
    private void Move()
    {
        //move camera
        Vector3 cameraPosition = Camera.main.transform.position;
        float distanceZ = cameraPosition.z;
        // The zoom keeps z between minZ and maxZ, where it is negative, so scaling by z makes the
        // camera move against the drag and farther at -10 than at -5. A 20-pixel x drag at 0.016 s
        // per frame with z -10 shifts it by 20 * 0.016 * -10 / 10 = -0.32.
        Camera.main.transform.Translate(Input.GetTouch(0).deltaPosition * Time.unscaledDeltaTime * distanceZ / 10);

        FixBorder();
    }

    private void FixBorder()
    {
        Vector3 cameraPosition = Camera.main.transform.position;
        float x = cameraPosition.x;
        float y = cameraPosition.y;
        float z = cameraPosition.z;

        // calculator border
        float fovCamera = Camera.main.fieldOfView;
        // Half the visible height is |z| * tan(fov/2). With fov 30 and z -5 that is about 1.34, so
        // boundY is 3.84 - 1.34 = 2.50 for the default heightBG.
        float distanceY = Mathf.Abs(z) * Mathf.Tan(fovCamera / 2 * Mathf.Deg2Rad);
        float distanceX = distanceY * ratioScreen;

        float boundY = heightBG / 2 - distanceY;
        if (y < -boundY)
        {
            cameraPosition.y = -boundY;
        }
        else if (y > boundY)
        {
            cameraPosition.y = boundY;
        }

        float boundX = widthBG / 2 - distanceX;

        if (x < -boundX)
        {
            cameraPosition.x = -boundX;
        }
        else if (x > boundX)
        {
            cameraPosition.x = boundX;
        }
        Camera.main.transform.position = cameraPosition;
    }
}
