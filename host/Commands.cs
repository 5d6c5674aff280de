// The host's typed commands: wait, click, press/move/release, key, show, scene, quit.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Host
{
    public class Commands
    {
        static readonly string[] shownMembers = { "text", "spriteName", "sprite", "isOn", "fillAmount", "value", "interactable", "isEnabled" };
        readonly TextWriter output;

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
                case "show":
                    Show(arg);
                    break;
                case "scene":
                    output.WriteLine(Engine.CurrentScene);
                    break;
                case "quit":
                    Engine.Quit();
                    return false;
                default:
                    output.WriteLine("unknown command: " + words[0]);
                    break;
            }
            return !Application.isQuitting;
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
