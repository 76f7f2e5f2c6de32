// Stand-in for Unity's Instantiate: a deep copy of a GameObject tree made as Unity makes it. Every
// component is a new instance (its field initialisers run), then only serialized fields are copied;
// references into the copied tree are pointed at the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>
    /// A null field whose type is a [Serializable] plain class stays null in this stub, whereas
    /// Unity's serializer never keeps such a field null and gives the copy a new instance of that
    /// class.
    /// </summary>
    internal static class Cloner
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        public static GameObject Clone(GameObject original, out Dictionary<Object, Object> map)
        {
            map = new Dictionary<Object, Object>();
            var pairs = new List<(Component, Component)>();
            GameObject root = CopyTree(original, null, map, pairs);
            root.name = original.name + "(Clone)";
            foreach (var (src, dst) in pairs)
                CopyFields(src, dst, src.GetType(), map);
            PlayerLoop.AddToScene(root);
            return root;
        }

        static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            var go = new GameObject(src.name, true) { m_ActiveSelf = src.m_ActiveSelf, m_Blank = src.m_Blank };
            if (parent != null)
                go.transform.Reparent(parent);
            map[src] = go;
            foreach (Component c in src.m_Components)
            {
                Component copy = c is Transform ? go.transform : go.Attach(c.GetType());
                map[c] = copy;
                pairs.Add((c, copy));
            }
            foreach (Transform child in src.transform.m_Children)
                CopyTree(child.gameObject, go.transform, map, pairs);
            return go;
        }

        /// <summary>Public or [SerializeField] instance fields, not [NonSerialized], static or readonly,
        /// of a type Unity serializes.</summary>
        public static bool IsSerialized(FieldInfo f) =>
            !f.IsStatic && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false)
            && (f.IsPublic || f.IsDefined(typeof(SerializeField), false))
            && IsSerializable(f.FieldType);

        static bool IsLeaf(Type t) =>
            t.IsPrimitive || t.IsEnum || t == typeof(string)
            || t == typeof(Vector2) || t == typeof(Vector3) || t == typeof(Quaternion) || t == typeof(Color) || t == typeof(Rect);

        static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);

        static bool IsElement(Type t) => IsLeaf(t) || typeof(Object).IsAssignableFrom(t) || IsPlainSerializable(t);

        static bool IsPlainSerializable(Type t) =>
            !t.IsAbstract && !t.IsGenericType && !t.IsPrimitive && !typeof(Delegate).IsAssignableFrom(t)
            && (t.Namespace == null || !t.Namespace.StartsWith("System"))
            && t.IsDefined(typeof(SerializableAttribute), false);

        static bool IsSerializable(Type t) =>
            IsElement(t)
            || (t.IsArray && t.GetArrayRank() == 1 && IsElement(t.GetElementType()))
            || (IsList(t) && IsElement(t.GetGenericArguments()[0]));

        public static void CopyFields(object src, object dst, Type type, Dictionary<Object, Object> map)
        {
            for (Type t = type; t != null; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Fields))
                    if (IsSerialized(f))
                        f.SetValue(dst, CopyValue(f.GetValue(src), f.FieldType, map));
        }

        static object CopyValue(object value, Type t, Dictionary<Object, Object> map)
        {
            if (value == null)
            {
                // What Unity's serializer gives back for nothing: "", an empty array or list.
                if (t == typeof(string)) return "";
                if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
                if (IsList(t)) return Activator.CreateInstance(t);
                return null;
            }
            if (value is Object o)
                return map.TryGetValue(o, out Object copy) ? copy : o;
            if (IsLeaf(t))
                return value;
            if (t.IsArray)
            {
                var src = (Array)value;
                Type e = t.GetElementType();
                Array a = Array.CreateInstance(e, src.Length);
                for (int i = 0; i < src.Length; i++)
                    a.SetValue(CopyValue(src.GetValue(i), e, map), i);
                return a;
            }
            if (IsList(t))
            {
                Type e = t.GetGenericArguments()[0];
                var list = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)value)
                    list.Add(CopyValue(item, e, map));
                return list;
            }
            // Plain classes nest here with no depth limit, while Unity stops serializing nested
            // plain classes after ten levels.
            object plain = t.IsValueType || t.GetConstructor(Fields & ~BindingFlags.DeclaredOnly, Type.EmptyTypes) != null
                ? Activator.CreateInstance(t, true)
                : RuntimeHelpers.GetUninitializedObject(t);
            CopyFields(value, plain, t, map);
            return plain;
        }
    }
}
