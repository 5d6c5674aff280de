/*
 * Hides or shows everything the assigned camera draws by switching its culling mask between zero
 * and the mask saved in Awake.
 */
using UnityEngine;

public class TestTurnOffMainCamera : MonoBehaviour 
{
    [SerializeField] Camera mainCamera;
    int savedCullingMask;
	// Use this for initialization
	public void Awake () 
    {
        savedCullingMask = mainCamera.cullingMask;
	}
	
	public void TurnOffMainCamera () 
    {
        mainCamera.cullingMask = 0;
        mainCamera.enabled = false;
	}

    [ContextMenu("SwitchMainCamera")]
    public void SwitchMainCamera ()
    {
        // A mask of zero counts as hidden, so the switch restores the mask that was saved in
        // Awake.
        if (mainCamera.cullingMask == 0)
        {
            mainCamera.cullingMask = savedCullingMask;
            mainCamera.enabled = true;
        }
        else
        {
            mainCamera.cullingMask = 0;
        }
    }
}
