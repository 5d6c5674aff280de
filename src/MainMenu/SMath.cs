/*
 * Small math helpers for laying out UI.
 */
using UnityEngine;

public static class SMath
{
    /// <summary>
    /// Shrinks size to fit inside max, keeping its proportions; a size that already fits is
    /// returned unchanged. For example (400, 100) in (200, 200) gives (200, 50).
    /// </summary>
    public static Vector2 ClampSize(Vector2 size, Vector2 max)
    {
        float scale = Mathf.Min(max.x / size.x, max.y / size.y);
        if (scale < 1f)
        {
            return size * scale;
        }
        return size;
    }
}
