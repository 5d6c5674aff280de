// The host's typed commands: wait, click, press/move/release, pinch, key, set, show, scene, quit.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public class Commands
    {
        static readonly string[] shownMembers = { "text", "spriteName", "sprite", "isOn", "fillAmount", "value", "interactable", "isEnabled", "isPlaying", "volume", "AnimationName", "fieldOfView" };
        readonly TextWriter output;
        GameObject pressed;

        public Commands(TextWriter output) { this.output = output; }

        /// <summary>Runs one command line; false once the program should end.</summary>
        public bool Execute(string line)
        {
            int hash = line.IndexOf('#');
            if (hash >= 0) line = line.Substring(0, hash);
            string[] words = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return true;
            string arg = words.Length > 1 ? string.Join(" ", words.Skip(1)) : null;
            switch (words[0])
            {
                case "wait":
                    Engine.StepSeconds(arg == null ? 1f : float.Parse(arg, CultureInfo.InvariantCulture));
                    break;
                case "click":
                    Click(arg);
                    break;
                case "press":
                    Press(arg);
                    break;
                case "move":
                    Move(words);
                    break;
                case "release":
                    Release();
                    break;
                case "pinch":
                    Pinch(words);
                    break;
                case "key":
                    KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), arg, true);
                    Input.SetKey(key, true);
                    Engine.Step();
                    Input.SetKey(key, false);
                    Engine.Step();
                    break;
                case "set":
                    Set(words);
                    break;
                case "show":
                    Show(arg);
                    break;
                case "scene":
                    output.WriteLine(Engine.CurrentScene);
                    break;
                case "quit":
                    Engine.Broadcast("OnApplicationPause", true);
                    Engine.Broadcast("OnApplicationFocus", false);
                    Engine.Quit();
                    return false;
                default:
                    output.WriteLine("unknown command: " + words[0]);
                    break;
            }
            return !Application.isQuitting;
        }

        GameObject Find(string path)
        {
            GameObject go = path == null ? null : GameObject.Find(path);
            if (go == null) output.WriteLine("no active object at " + path);
            else Input.mousePosition = ScreenPoint(go.transform.position);
            return go;
        }

        static Vector3 ScreenPoint(Vector3 world)
        {
            Camera camera = Camera.main;
            return camera != null ? camera.WorldToScreenPoint(world) : world;
        }

        /// <summary>A click on the object: a uGUI Button or Toggle, else the NGUI "OnClick" message, with the mouse messages of a collider.</summary>
        void Click(string path)
        {
            GameObject go = Find(path);
            if (go == null) return;
            bool collider = go.GetComponent<Collider2D>() != null;
            Input.SetMouseButton(0, true);
            if (collider) MouseEvents.Down(go);
            Engine.Step();
            Input.SetMouseButton(0, false);
            if (collider) MouseEvents.Up(go, true);
            if (go.activeInHierarchy && !MouseEvents.Click(go)) go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
            Engine.Step();
        }

        void Press(string path)
        {
            pressed = Find(path);
            if (pressed == null) return;
            Input.SetMouseButton(0, true);
            MouseEvents.Down(pressed);
            pressed.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
            Engine.Step();
        }

        /// <summary>Drags the mouse to a world point.</summary>
        void Move(string[] words)
        {
            Vector3 world = new Vector3(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture), 0f);
            Vector3 before = Input.mousePosition;
            Input.mousePosition = ScreenPoint(world);
            if (pressed != null)
            {
                MouseEvents.Drag(pressed);
                pressed.SendMessage("OnDrag", (Vector2)(Input.mousePosition - before), SendMessageOptions.DontRequireReceiver);
            }
            Engine.Step();
        }

        void Release()
        {
            Input.SetMouseButton(0, false);
            if (pressed != null)
            {
                MouseEvents.Up(pressed, MouseEvents.ColliderAt(Input.mousePosition) == pressed);
                pressed.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
                pressed = null;
            }
            Engine.Step();
        }

        /// <summary>Two fingers put on the screen at world points X1 Y1 and X2 Y2, moved apart by D (together when negative)
        /// along the line between them over a few frames, then lifted.</summary>
        void Pinch(string[] words)
        {
            const int frames = 10;
            float[] v = words.Skip(1).Select(w => float.Parse(w, CultureInfo.InvariantCulture)).ToArray();
            Vector3 a = new Vector3(v[0], v[1], 0f), b = new Vector3(v[2], v[3], 0f), apart = (b - a).normalized * v[4] / 2f;
            Vector2[] from = { ScreenPoint(a), ScreenPoint(b) };
            Vector2[] step = { ((Vector2)ScreenPoint(a - apart) - from[0]) / frames, ((Vector2)ScreenPoint(b + apart) - from[1]) / frames };
            for (int i = 0; i <= frames + 1; i++)
            {
                TouchPhase phase = i == 0 ? TouchPhase.Began : i > frames ? TouchPhase.Ended : TouchPhase.Moved;
                int done = Math.Min(i, frames);
                Input.SetTouches(Enumerable.Range(0, 2).Select(f => new Touch { position = from[f] + step[f] * done,
                    deltaPosition = phase == TouchPhase.Moved ? step[f] : Vector2.zero, phase = phase }).ToArray());
                Engine.Step();
            }
            Input.SetTouches();
        }

        /// <summary>What the player's input does to a control at the path: an InputField gets the typed text (empty when no
        /// value follows the path) and ends its edit; a Slider is moved to the value; a Dropdown's option of that index is chosen.</summary>
        void Set(string[] words)
        {
            bool typed = words.Length > 2;
            GameObject go = Find(string.Join(" ", words.Skip(1).Take(typed ? words.Length - 2 : 1)));
            if (go == null) return;
            string value = typed ? words[words.Length - 1] : "";
            Selectable control = go.GetComponent<Selectable>();
            // As the event system does, an exception in a handler is logged and the frame goes on.
            try
            {
                if (control is InputField field && field.interactable)
                {
                    field.text = value;
                    field.onEndEdit.Invoke(field.text);
                }
                else if (control is Slider slider && slider.interactable) slider.value = float.Parse(value, CultureInfo.InvariantCulture);
                else if (control is Dropdown dropdown && dropdown.interactable) dropdown.value = int.Parse(value, CultureInfo.InvariantCulture);
                else output.WriteLine("nothing to set at " + go.name);
            }
            catch (Exception e) { Debug.LogException(e); }
            Engine.Step();
        }

        void Show(string path)
        {
            if (path == null)
            {
                foreach (GameObject root in Engine.Roots().Where(g => g.activeSelf)) Show(root, 0);
                return;
            }
            GameObject go = GameObject.Find(path);
            if (go == null) output.WriteLine("no active object at " + path);
            else Show(go, 0);
        }

        void Show(GameObject go, int depth)
        {
            string details = string.Join(" ", go.GetComponents<Component>().Select(Describe).Where(d => d != null));
            output.WriteLine(new string(' ', depth * 2) + go.name + (details.Length > 0 ? "  " + details : ""));
            foreach (Transform child in go.transform)
                if (child.gameObject.activeSelf) Show(child.gameObject, depth + 1);
        }

        /// <summary>What a player would see of a component: its text, sprite, toggle or fill.</summary>
        static string Describe(Component c)
        {
            if (c is Behaviour b && !b.enabled) return null;
            var parts = shownMembers.Select(name => c.GetType().GetProperty(name, BindingFlags.Instance | BindingFlags.Public))
                .Where(p => p != null && p.GetIndexParameters().Length == 0)
                .Select(p => (p.Name, value: p.GetValue(c)))
                .Where(p => p.value != null && !(p.value is string s && s.Length == 0))
                .Select(p => p.Name + "=" + (p.value is UnityEngine.Object o ? o.name : p.value is float f ? f.ToString("0.##", CultureInfo.InvariantCulture) : p.value.ToString()))
                .ToArray();
            return parts.Length == 0 ? null : "[" + c.GetType().Name + " " + string.Join(" ", parts) + "]";
        }
    }
}
