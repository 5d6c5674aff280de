/*
 * Base of the game's buttons. A click reaches OnClick: NGUI sends the "OnClick" message to the
 * button's object, and a uGUI Button on the same object calls OnClick through its onClick, which is
 * hooked up when the button wakes. Subclasses override OnClick and call the base first. Show makes
 * the button's object visible.
 */
using MyCustom;
using UnityEngine.UI;

public class ButtonController : CustomMonoBehaviour
{
    private void Awake()
    {
        Button button = GetComponent<Button>();
        if (button != null)
        {
            button.onClick.AddListener(OnClick);
        }
    }

    public virtual void OnClick()
    {
    }

    public virtual void Show()
    {
        gameObject.SetActive(true);
    }
}
