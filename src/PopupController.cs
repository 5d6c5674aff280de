/*
 * Base of the uGUI popups. Open and Close only record whether the popup is open; each subclass
 * shows or hides its object (or animates it) after calling the base, and may ignore a call that
 * comes too early. OnClickOutsideUp is the hook for a click released outside the popup.
 */
using MyCustom;

public class PopupController : CustomMonoBehaviour
{
    public bool isOpen;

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
}
