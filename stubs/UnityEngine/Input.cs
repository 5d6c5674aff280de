// Stand-in for UnityEngine.Input: keys, mouse buttons and position, and touches, set by the host between frames.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { None, Escape, Space, Return, Backspace, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9, LeftArrow, RightArrow, UpArrow, DownArrow, Mouse0, Mouse1 }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static readonly bool[] mouseHeld = new bool[3], mouseDown = new bool[3], mouseUp = new bool[3];

        public static Vector3 mousePosition { get; set; }
        /// <summary>
        /// Only the left mouse button counts here, while Unity counts any mouse button; anyKeyDown
        /// below does the same.
        /// </summary>
        public static bool anyKey { get { return held.Count > 0 || mouseHeld[0]; } }
        public static bool anyKeyDown { get { return down.Count > 0 || mouseDown[0]; } }
        static Vector3 lastMousePosition;
        static Touch[] touches;

        /// <summary>The touches the host set, else one finger while the left mouse button is held (the host's mouse is the player's finger).</summary>
        public static int touchCount { get { return touches != null ? touches.Length : mouseHeld[0] ? 1 : 0; } }
        public static bool multiTouchEnabled { get; set; }
        /// <summary>
        /// Always true in this stub, while Unity reports whether the device supports touch.
        /// </summary>
        public static bool touchSupported { get { return true; } }

        public static Touch GetTouch(int index)
        {
            if (index < 0 || index >= touchCount) throw new System.ArgumentException("Index out of bounds.");
            if (touches != null) return touches[index];
            Vector2 delta = mousePosition - lastMousePosition;
            return new Touch { position = mousePosition, deltaPosition = delta,
                phase = mouseDown[0] ? TouchPhase.Began : delta != Vector2.zero ? TouchPhase.Moved : TouchPhase.Stationary };
        }

        /// <summary>The host's side: the fingers on the screen this frame (several for a pinch); none given returns to the mouse's finger.</summary>
        public static void SetTouches(params Touch[] fingers) { touches = fingers.Length > 0 ? fingers : null; }
        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
        public static bool GetMouseButton(int button) { return mouseHeld[button]; }
        public static bool GetMouseButtonDown(int button) { return mouseDown[button]; }
        public static bool GetMouseButtonUp(int button) { return mouseUp[button]; }
        /// <summary>
        /// Every axis reads 0 in this stub, while Unity returns values from its input settings.
        /// </summary>
        public static float GetAxis(string axisName) { return 0f; }

        /// <summary>The host's side: a key goes down (held until released) or up.</summary>
        public static void SetKey(KeyCode key, bool pressed)
        {
            if (pressed && held.Add(key)) down.Add(key);
            if (!pressed && held.Remove(key)) up.Add(key);
        }

        public static void SetMouseButton(int button, bool pressed)
        {
            if (pressed && !mouseHeld[button]) mouseDown[button] = true;
            if (!pressed && mouseHeld[button]) mouseUp[button] = true;
            mouseHeld[button] = pressed;
        }

        internal static void EndFrame()
        {
            down.Clear(); up.Clear();
            lastMousePosition = mousePosition;
            for (int i = 0; i < 3; i++) { mouseDown[i] = false; mouseUp[i] = false; }
        }

        internal static void Reset()
        {
            held.Clear(); EndFrame();
            for (int i = 0; i < 3; i++) mouseHeld[i] = false;
            mousePosition = lastMousePosition = Vector3.zero;
            touches = null;
        }
    }
}
