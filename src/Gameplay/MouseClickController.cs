/*
 * Turns raw left-button input into four events that other components subscribe to. Stay fires on
 * every frame the button is held, and down fires on the press and records its time and screen
 * position. On release, a press shorter than deltaTimeClick that moved less than
 * deltaDistanceClick pixels raises click. Any other release raises up, so each release raises
 * exactly one of those two events.
 */
using System;
using UnityEngine;

namespace Gameplay
{
    public class MouseClickController : SingletonMonoBehaviour<MouseClickController>
    {
        public event Action onMouseStayEvent;
        public event Action onMouseClickEvent;
        public event Action onMouseDownEvent;
        public event Action onMouseUpEvent;

        private float timeMouseDown;
        private float timeMouseUp;

        private Vector2 positionMouseDown;
        private Vector2 positionMouseUp;

        [SerializeField] private float deltaTimeClick = 0.2f;
        [SerializeField] private float deltaDistanceClick = 40f;

        private void Update()
        {
            UpdateMouse();
        }

        private void UpdateMouse()
        {
            // Stay is checked before down, so on the frame of the press the stay event fires
            // before the down event.
            if (Input.GetMouseButton(0))
            {
                OnMouseStay();
            }
            if (Input.GetMouseButtonDown(0))
            {
                timeMouseDown = Time.time;
                positionMouseDown = Input.mousePosition;
                OnMouseDown();
            }
            if (Input.GetMouseButtonUp(0))
            {
                timeMouseUp = Time.time;
                positionMouseUp = Input.mousePosition;
                if (timeMouseUp - timeMouseDown < deltaTimeClick)
                {
                    // Squared lengths avoid a square root; for example, a drag of (30, 30) gives
                    // 1800, which is above 40*40 = 1600, so it counts as an up, not a click, even
                    // though each axis moved less than 40.
                    if ((positionMouseUp - positionMouseDown).sqrMagnitude < deltaDistanceClick*deltaDistanceClick)
                    {
                        OnClick();
                    }
                    else
                    {
                        OnMouseUp();
                    }
                }
                else
                {
                    OnMouseUp();
                }
            }
        }

        private void OnMouseStay()
        {
            if (onMouseStayEvent != null)
            {
                onMouseStayEvent();
            }
        }

        private void OnMouseDown()
        {
			if (onMouseDownEvent != null)
			{
				onMouseDownEvent();
			}
        }

        private void OnMouseUp()
        {
            if (onMouseUpEvent != null)
            {
                onMouseUpEvent();
            }
        }
        
        private void OnClick()
        {
            if (onMouseClickEvent != null)
            {
                onMouseClickEvent();
            }
        }
    }
}
