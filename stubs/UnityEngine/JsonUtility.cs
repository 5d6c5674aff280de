// Stand-in for UnityEngine.JsonUtility: fills and writes the serialized fields (public and [SerializeField]).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    public static class JsonUtility
    {
        public static T FromJson<T>(string json) { return (T)FromJson(json, typeof(T)); }
        public static object FromJson(string json, Type type)
        {
            // A ScriptableObject type is created and filled here, while Unity's FromJson throws
            // for ScriptableObject and MonoBehaviour types and needs FromJsonOverwrite.
            object target = typeof(ScriptableObject).IsAssignableFrom(type) ? ScriptableObject.CreateInstance(type) : Activator.CreateInstance(type, true);
            FromJsonOverwrite(json, target);
            return target;
        }

        public static void FromJsonOverwrite(string json, object target)
        {
            if (string.IsNullOrWhiteSpace(json)) return;
            Fill(JsonNode.Parse(json) as JsonObject, target);
        }

        static void Fill(JsonObject obj, object target)
        {
            if (obj == null) return;
            foreach (FieldInfo f in Cloner.SerializedFields(target.GetType()))
                if (obj.TryGetPropertyValue(f.Name, out JsonNode node))
                    f.SetValue(target, Read(node, f.FieldType, f.GetValue(target)));
        }

        static object Read(JsonNode node, Type type, object current)
        {
            if (node == null) return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type == typeof(string)) return node.GetValue<string>();
            // Enum names given as strings are parsed here, while Unity reads enums only as
            // numbers.
            if (type.IsEnum) return node.GetValueKind() == JsonValueKind.String ? Enum.Parse(type, node.GetValue<string>()) : Enum.ToObject(type, node.GetValue<long>());
            if (type == typeof(bool)) return node.GetValueKind() == JsonValueKind.True || (node.GetValueKind() == JsonValueKind.Number && node.GetValue<double>() != 0);
            if (type == typeof(long)) return node.GetValueKind() == JsonValueKind.Number && long.TryParse(node.ToJsonString(), out long l) ? l : (long)node.GetValue<double>();
            if (type.IsPrimitive) return Convert.ChangeType(node.GetValue<double>(), type);
            if (type.IsArray)
            {
                JsonArray a = node.AsArray();
                Array array = Array.CreateInstance(type.GetElementType(), a.Count);
                for (int i = 0; i < a.Count; i++) array.SetValue(Read(a[i], type.GetElementType(), null), i);
                return array;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(type);
                foreach (JsonNode item in node.AsArray()) list.Add(Read(item, type.GetGenericArguments()[0], null));
                return list;
            }
            // An asset file names another asset by its Resources path.
            if (typeof(Object).IsAssignableFrom(type)) return node.GetValueKind() == JsonValueKind.String ? Resources.Load(node.GetValue<string>(), type) : current;
            object value = current ?? Activator.CreateInstance(type, true);
            Fill(node as JsonObject, value);
            return value;
        }

        public static string ToJson(object obj) { return ToJson(obj, false); }
        public static string ToJson(object obj, bool prettyPrint)
        {
            return Write(obj)?.ToJsonString(new JsonSerializerOptions { WriteIndented = prettyPrint }) ?? "{}";
        }

        static JsonNode Write(object value)
        {
            switch (value)
            {
                case null: return null;
                case string s: return JsonValue.Create(s);
                case bool b: return JsonValue.Create(b);
                case Enum e: return JsonValue.Create(Convert.ToInt64(e));
                // A UnityEngine.Object reference is written as an empty object, while Unity writes
                // its instance ID.
                case Object _: return new JsonObject();
                case IEnumerable list: return new JsonArray(list.Cast<object>().Select(Write).ToArray());
            }
            if (value is long whole) return JsonValue.Create(whole);
            if (value.GetType().IsPrimitive) return JsonValue.Create(Convert.ToDouble(value));
            var obj = new JsonObject();
            foreach (FieldInfo f in Cloner.SerializedFields(value.GetType())) obj[f.Name] = Write(f.GetValue(value));
            return obj;
        }
    }
}
