/*
 * Base of the NGUI popups. Open and Close record whether the popup is open, and Toggle switches
 * between them; subclasses show or hide their object after calling the base, most of them through
 * BasicOpen and BasicClose. OnClick receives NGUI's click on the popup's background.
 */
using UnityEngine;

public class NGUIPopupController : MonoBehaviour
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

    public void Toggle()
    {
        if (isOpen)
        {
            Close();
        }
        else
        {
            Open();
        }
    }

    /// <summary>
    /// NGUI's click on the popup's own collider, which covers the background around the content.
    /// </summary>
    public virtual void OnClick()
    {
    }

    protected void BasicOpen()
    {
        gameObject.SetActive(true);
    }

    protected void BasicClose()
    {
        gameObject.SetActive(false);
    }
}
