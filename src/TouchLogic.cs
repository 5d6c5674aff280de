/*
 * Base of components that react to touches anywhere on the screen. Each frame it goes through the
 * current touches in order, sets currTouch to the touch's index and calls the method for the
 * touch's phase: OnTouchMovedAnywhere for a moving finger, OnTouchStayedAnywhere for one held still.
 */
using UnityEngine;

public class TouchLogic : MonoBehaviour
{
    /// <summary>Index of the touch being handled.</summary>
    protected int currTouch;

    void Update()
    {
        for (int i = 0; i < Input.touchCount; i++)
        {
            currTouch = i;
            switch (Input.GetTouch(i).phase)
            {
                case TouchPhase.Moved:
                    OnTouchMovedAnywhere();
                    break;
                case TouchPhase.Stationary:
                    OnTouchStayedAnywhere();
                    break;
            }
        }
    }

    public virtual void OnTouchMovedAnywhere()
    {
    }

    public virtual void OnTouchStayedAnywhere()
    {
    }
}
