// Stand-in for Unity's pointer dispatch, as the host drives it: OnMouseDown/Drag/Up/UpAsButton on collider objects, the collider under a screen point, and uGUI clicks.
using System.Linq;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class MouseEvents
    {
        /// <summary>The object of the live 2D collider under a screen point, seen through Camera.main: the
        /// nearest to the camera, then the one drawn on top (higher sorting order), then the latest made; null when none.</summary>
        public static GameObject ColliderAt(Vector3 screenPosition)
        {
            Camera camera = Camera.main;
            if (camera == null) return null;
            Vector3 forward = camera.transform.forward;
            return TriggerWorld.Live()
                .Select((c, index) => (c, index, depth: Vector3.Dot(c.transform.position - camera.transform.position, forward)))
                .Where(h => h.depth > 0 && h.c.OverlapPoint(camera.ScreenToWorldPoint(new Vector3(screenPosition.x, screenPosition.y, h.depth))))
                .OrderBy(h => h.depth)
                .ThenByDescending(h => h.c.GetComponent<Renderer>()?.sortingOrder ?? 0)
                .ThenByDescending(h => h.index)
                .Select(h => h.c.gameObject).FirstOrDefault();
        }

        public static void Down(GameObject go) { go.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver); }
        public static void Drag(GameObject go) { go.SendMessage("OnMouseDrag", SendMessageOptions.DontRequireReceiver); }

        /// <summary>Releases the button pressed on the object: OnMouseUp, then OnMouseUpAsButton when released over it.</summary>
        public static void Up(GameObject go, bool overIt)
        {
            go.SendMessage("OnMouseUp", SendMessageOptions.DontRequireReceiver);
            if (overIt) go.SendMessage("OnMouseUpAsButton", SendMessageOptions.DontRequireReceiver);
        }

        /// <summary>A uGUI click on the object: its Button raises onClick, its Toggle flips (when active and interactable).
        /// Returns whether the object has either.</summary>
        public static bool Click(GameObject go)
        {
            Button button = go.GetComponent<Button>();
            Toggle toggle = go.GetComponent<Toggle>();
            // As the event system does, an exception in a handler is logged and the frame goes on.
            try
            {
                if (button != null) button.Press();
                if (toggle != null) toggle.Press();
            }
            catch (System.Exception e) { Debug.LogException(e); }
            return button != null || toggle != null;
        }
    }
}
