// Stand-in for Unity's PlayerPrefs (a JSON file in persistentDataPath), Resources, TextAsset and ScriptableObject.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    /// <summary>
    /// PlayerPrefs keeps int, float and string values in a dictionary that is read from
    /// playerprefs.json on first access and written back, sorted by key, by Save. Resources.Load
    /// tries an asset registered with Engine first. If there is none, it builds a ScriptableObject
    /// filled from JSON and kept through Engine.KeepAsset, or else reads a text file under the
    /// program's Resources folder.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.json"); } }

        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                if (File.Exists(FilePath))
                {
                    foreach (var pair in JsonNode.Parse(File.ReadAllText(FilePath)).AsObject())
                    {
                        JsonValue v = pair.Value.AsValue();
                        if (v.GetValueKind() == JsonValueKind.String) values[pair.Key] = v.GetValue<string>();
                        else if (v.TryGetValue(out int i)) values[pair.Key] = i;
                        else values[pair.Key] = (float)v.GetValue<double>();
                    }
                }
                return values;
            }
        }

        /// <summary>Forgets the values in memory; the next read loads the file again (a program restart).</summary>
        internal static void Reset() { values = null; }

        public static void SetInt(string key, int value) { Values[key] = value; }
        public static void SetFloat(string key, float value) { Values[key] = value; }
        public static void SetString(string key, string value) { Values[key] = value; }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { return Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { return Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { Values.Remove(key); }
        public static void DeleteAll() { Values.Clear(); }

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            var obj = new JsonObject();
            foreach (var pair in Values.OrderBy(p => p.Key))
                obj[pair.Key] = pair.Value is int i ? JsonValue.Create(i) : pair.Value is float f ? JsonValue.Create(f) : JsonValue.Create((string)pair.Value);
            File.WriteAllText(FilePath, obj.ToJsonString(new JsonSerializerOptions { WriteIndented = true, Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping }));
        }
    }

    public class TextAsset : Object
    {
        readonly string content;
        public TextAsset() : this("") { }
        public TextAsset(string text) { content = text; }
        public string text { get { return content; } }
        /// <summary>
        /// This stub re-encodes the text as UTF-8, unlike Unity, which gives the file's raw bytes.
        /// </summary>
        public byte[] bytes { get { return System.Text.Encoding.UTF8.GetBytes(content); } }
        public override string ToString() { return content; }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
        public static ScriptableObject CreateInstance(Type type)
        {
            ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
            Cloner.FillSerializable(so);
            return so;
        }
    }

    public static class Resources
    {
        static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        static string FindFile(string path, params string[] extensions)
        {
            return extensions.Select(e => Path.Combine(Root, path + e)).FirstOrDefault(File.Exists);
        }

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        /// <summary>A registered asset first, then a ScriptableObject from JSON (loaded once, then the same object) or a TextAsset from .csv/.txt/.json; else null.</summary>
        public static Object Load(string path, Type type)
        {
            Object asset = Engine.LoadAsset(path);
            if (asset != null)
            {
                if (type.IsInstanceOfType(asset)) return asset;
                if (asset is GameObject go && typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
            }
            if (typeof(ScriptableObject).IsAssignableFrom(type) && type != typeof(ScriptableObject))
            {
                string json = FindFile(path, ".json");
                if (json == null) return null;
                ScriptableObject so = ScriptableObject.CreateInstance(type);
                so.name = Path.GetFileName(path);
                Engine.KeepAsset(path, so);
                JsonUtility.FromJsonOverwrite(File.ReadAllText(json), so);
                return so;
            }
            if (type.IsAssignableFrom(typeof(TextAsset)))
            {
                string file = FindFile(path, ".csv", ".txt", ".json", ".bytes");
                if (file != null) return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
            }
            return null;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            string dir = Path.Combine(Root, path);
            if (!Directory.Exists(dir)) return new T[0];
            return Directory.GetFiles(dir).Select(f => Path.Combine(path, Path.GetFileNameWithoutExtension(f)))
                .Distinct().Select(Load<T>).Where(a => a != null).ToArray();
        }

        /// <summary>
        /// Does nothing here, unlike Unity, where it frees assets no longer referenced.
        /// </summary>
        public static void UnloadUnusedAssets() { }
    }
}
