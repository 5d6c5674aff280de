/*
 * Base of the uGUI popups. Open and Close only record whether the popup is open; each subclass
 * shows or hides its object (or animates it) after calling the base, and may ignore a call that
 * comes too early. While the popup is open, a click pressed and released outside its rectangle
 * (its RectTransform's area; a popup without a size has no outside) calls OnClickOutsideUp; the
 * click that opened the popup does not count, since it was pressed before.
 */
using MyCustom;
using UnityEngine;

public class PopupController : CustomMonoBehaviour
{
    public bool isOpen;

    private bool pressedOutside;

    public virtual void Open()
    {
        isOpen = true;
    }

    public virtual void Close()
    {
        isOpen = false;
    }

    /// <summary>
    /// Called when a click is released outside the popup; subclasses close or cancel from here.
    /// </summary>
    protected virtual void OnClickOutsideUp()
    {
    }

    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            pressedOutside = isOpen && IsPointerOutside();
        }
        if (Input.GetMouseButtonUp(0) && pressedOutside)
        {
            pressedOutside = false;
            if (isOpen && IsPointerOutside())
            {
                OnClickOutsideUp();
            }
        }
    }

    private bool IsPointerOutside()
    {
        RectTransform area = transform as RectTransform;
        if (area == null || area.sizeDelta == Vector2.zero)
        {
            return false;
        }
        Canvas canvas = GetComponentInParent<Canvas>();
        return !RectTransformUtility.RectangleContainsScreenPoint(area, Input.mousePosition, canvas != null ? canvas.worldCamera : null);
    }
}
