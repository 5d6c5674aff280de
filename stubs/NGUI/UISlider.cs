// Stand-in for NGUI's UISlider: a value from 0 to 1 that a drag moves by the drag's length over the slider's width, the onChange methods run when the value changes, and the callback run when a drag on it ends.
using System.Collections.Generic;
using UnityEngine;

public class UISlider : MonoBehaviour
{
    public delegate void OnDragFinished();

    [SerializeField] float mValue = 1f;
    public OnDragFinished onDragFinished;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    public float value
    {
        get { return mValue; }
        set
        {
            float before = mValue;
            mValue = Mathf.Clamp01(value);
            if (mValue != before) EventDelegate.Execute(onChange);
        }
    }

    void OnDrag(Vector2 delta)
    {
        UIWidget widget = GetComponent<UIWidget>();
        value += delta.x / (widget != null ? widget.width : 100f);
    }

    void OnPress(bool pressed)
    {
        if (!pressed && onDragFinished != null) onDragFinished();
    }
}
