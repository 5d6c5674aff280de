// Stand-in for NGUI's scroll views: UIPanel's clip offset, UIScrollView, SpringPanel (springs a panel to a target) and UICenterOnChild.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
    [SerializeField] Vector2 mClipOffset;

    /// <summary>Centre of the visible region in the panel's own space; it moves against the panel so that the view stays put.</summary>
    public Vector2 clipOffset { get { return mClipOffset; } set { mClipOffset = value; } }
}

public class UIScrollView : MonoBehaviour
{
    public bool restrictWithinPanel = true;
}

/// <summary>Moves its panel's local position toward target each frame (real time), shifting the clip offset back, and switches itself off on arrival.</summary>
public class SpringPanel : MonoBehaviour
{
    public Vector3 target = Vector3.zero;
    public float strength = 10f;

    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = go.GetComponent<SpringPanel>();
        if (sp == null) sp = go.AddComponent<SpringPanel>();
        sp.target = pos;
        sp.strength = strength;
        sp.enabled = true;
        return sp;
    }

    void Update()
    {
        Vector3 before = transform.localPosition;
        Vector3 after = Vector3.Lerp(before, target, 1f - Mathf.Exp(-strength * Time.unscaledDeltaTime));
        if ((after - target).sqrMagnitude < 0.01f)
        {
            after = target;
            enabled = false;
        }
        transform.localPosition = after;
        UIPanel panel = GetComponent<UIPanel>();
        if (panel != null) panel.clipOffset -= (Vector2)(after - before);
    }
}

/// <summary>When enabled, springs the enclosing scroll view so that the active child nearest the view's centre comes to the centre.</summary>
public class UICenterOnChild : MonoBehaviour
{
    public float springStrength = 8f;

    void OnEnable()
    {
        UIScrollView scrollView = GetComponentInParent<UIScrollView>();
        if (scrollView == null) return;
        Transform view = scrollView.transform;
        UIPanel panel = scrollView.GetComponent<UIPanel>();
        Vector3 center = panel != null ? (Vector3)panel.clipOffset : Vector3.zero;
        Vector3 offset = Vector3.zero;
        float best = float.MaxValue;
        foreach (Transform child in transform)
        {
            if (!child.gameObject.activeInHierarchy) continue;
            Vector3 d = view.InverseTransformPoint(child.position) - center;
            d.z = 0f;
            if (d.sqrMagnitude < best)
            {
                best = d.sqrMagnitude;
                offset = d;
            }
        }
        if (best < float.MaxValue) SpringPanel.Begin(view.gameObject, view.localPosition - offset, springStrength);
    }
}
