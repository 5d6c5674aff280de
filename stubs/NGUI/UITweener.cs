// Stand-in for NGUI's tweeners: UITweener moves a factor from 0 to 1 over its duration each frame (once, looping or ping-pong), and TweenAlpha fades its widget with it.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Style { Once, Loop, PingPong }

    public Style style = Style.Once;
    public float duration = 1f;
    public bool ignoreTimeScale = true;
    float factor;
    float direction = 1f;

    public void PlayForward()
    {
        direction = 1f;
        enabled = true;
    }

    void Update()
    {
        float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        factor += (duration > 0f ? delta / duration : 1f) * direction;
        bool finished = false;
        if (factor > 1f || factor < 0f)
        {
            if (style == Style.Loop) factor -= Mathf.Floor(factor);
            else if (style == Style.PingPong)
            {
                factor = factor > 1f ? 2f - factor : -factor;
                direction = -direction;
            }
            else finished = true;
        }
        factor = Mathf.Clamp01(factor);
        // The factor reaches OnUpdate as it is, without the animation curve that NGUI's tweener
        // applies to it.
        OnUpdate(factor);
        // Reaching the end only disables the tweener; NGUI's tweener would also run its onFinished
        // delegates.
        if (finished) enabled = false;
    }

    protected abstract void OnUpdate(float factor);
}

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    protected override void OnUpdate(float factor)
    {
        UIWidget widget = GetComponent<UIWidget>();
        if (widget != null) widget.alpha = Mathf.Lerp(from, to, factor);
    }
}
