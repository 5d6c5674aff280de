// Stand-in for NGUI's UISlider: a value from 0 to 1 and the callback run when a drag on it ends.
using UnityEngine;

public class UISlider : MonoBehaviour
{
    public delegate void OnDragFinished();

    [SerializeField] float mValue = 1f;
    public OnDragFinished onDragFinished;

    public float value { get { return mValue; } set { mValue = Mathf.Clamp01(value); } }
}
