// Stand-in for Unity's serializer as Instantiate uses it: clones a tree, copying serialized fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        /// <summary>Fields Unity would serialize: public or [SerializeField], not static, const, readonly or [NonSerialized].</summary>
        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            // Auto-property backing fields are skipped by the "<" test even when marked [field:
            // SerializeField], which Unity does serialize.
            for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !f.Name.Contains("<"))
                        yield return f;
        }

        static bool IsPlainSerializable(Type t)
        {
            return t.IsClass && !typeof(Object).IsAssignableFrom(t) && t != typeof(string) && !t.IsArray
                && !typeof(Delegate).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false) && !t.IsGenericType;
        }

        /// <summary>As Unity's serializer does for a new component: null [Serializable] plain-class fields get instances.</summary>
        internal static void FillSerializable(object target)
        {
            foreach (FieldInfo f in SerializedFields(target.GetType()))
                if (f.GetValue(target) == null && IsPlainSerializable(f.FieldType) && f.FieldType.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                    f.SetValue(target, Activator.CreateInstance(f.FieldType, true));
        }

        internal static Object Clone(Object original, Transform parent, bool worldPositionStays, Vector3? position, Quaternion? rotation)
        {
            if (ReferenceEquals(original, null) || original.destroyed) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
                var map0 = new Dictionary<object, object>();
                CopyFields(original, copy, map0);
                copy.name = original.name + "(Clone)";
                return copy;
            }

            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            Engine.suspendDepth++;
            GameObject clone;
            try
            {
                clone = CloneTree(source, map);
                clone.name = source.name + "(Clone)";
                foreach (var pair in map.ToArray())
                    if (pair.Key is Component c && !(c is Transform)) CopyFields(c, pair.Value, map);
                if (parent != null) clone.transform.SetParent(parent, worldPositionStays);
                if (position.HasValue) clone.transform.position = position.Value;
                if (rotation.HasValue) clone.transform.rotation = rotation.Value;
                if (!position.HasValue && parent == null) { clone.transform.position = source.transform.position; clone.transform.rotation = source.transform.rotation; }
            }
            finally { Engine.suspendDepth--; }
            Engine.ActivateTree(clone);
            return original is Component oc ? (Object)map[oc] : clone;
        }

        static GameObject CloneTree(GameObject source, Dictionary<object, object> map)
        {
            Type transformType = source.transform.GetType();
            GameObject go = new GameObject(source.name, transformType == typeof(Transform) ? new Type[0] : new[] { transformType });
            go.isTemplate = false;
            go.activeSelfValue = source.activeSelf;
            go.tag = source.tag; go.layer = source.layer;
            Engine.Root(go);
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            if (source.transform is RectTransform sr && go.transform is RectTransform dr)
            {
                dr.sizeDelta = sr.sizeDelta; dr.anchorMin = sr.anchorMin; dr.anchorMax = sr.anchorMax; dr.pivot = sr.pivot;
            }
            foreach (Component c in source.components)
                if (!(c is Transform)) map[c] = go.AttachComponent(c.GetType(), false);
            foreach (Transform child in source.transform.children)
            {
                GameObject childClone = CloneTree(child.gameObject, map);
                childClone.transform.SetParent(go.transform, false);
            }
            return go;
        }

        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            foreach (FieldInfo f in SerializedFields(from.GetType()))
            {
                object v = CopyValue(f.GetValue(from), f.FieldType, map, out bool ok);
                if (ok) f.SetValue(to, v);
            }
        }

        static object CopyValue(object value, Type declared, Dictionary<object, object> map, out bool ok)
        {
            ok = true;
            // A null stays null in the copy, whereas Unity's serializer gives a null
            // [Serializable] plain-class field a new instance.
            if (value == null) return null;
            Type t = value.GetType();
            if (value is Object o) return map.TryGetValue(o, out object mapped) ? mapped : o;
            if (t.IsPrimitive || t.IsEnum || value is string || t.IsValueType) return value;
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(t.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), t.GetElementType(), map, out _), i);
                return copy;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)value) copy.Add(CopyValue(item, t.GetGenericArguments()[0], map, out _));
                return copy;
            }
            if (t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t) && !t.IsGenericType)
            {
                // Here two fields holding the same plain object still share one copy in the clone;
                // Unity serializes such objects by value, so without [SerializeReference] each
                // field would get its own copy.
                if (map.TryGetValue(value, out object done)) return done;
                object copy = Activator.CreateInstance(t, true);
                map[value] = copy;
                CopyFields(value, copy, map);
                return copy;
            }
            ok = false;
            return null;
        }
    }
}
