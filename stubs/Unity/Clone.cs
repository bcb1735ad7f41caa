// Stand-in for Unity's Object.Instantiate (the engine is not on this machine): copies what Unity would serialize.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Events;

namespace UnityEngine
{
    public partial class Object
    {
        public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, default);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Clone(original, position, rotation);

        static Object Clone(Object original, Vector3? pos, Quaternion rot)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src is null)
            {
                // An object that is neither a GameObject nor a Component is copied with
                // MemberwiseClone. Its arrays, lists, referenced objects and non-serialized fields
                // are therefore shared with or carried over from the original, whereas Unity
                // copies only the serialized data into a new object.
                Object copy = (Object)original.MemberwiseClone();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject root = Make(src, map);
            foreach (KeyValuePair<Object, Object> kv in map.ToArray())
                if (kv.Key is Component c) CopyFields(c, kv.Value, c.GetType(), map, 0);
            root.name = src.name + "(Clone)";
            Transform t = root.transform;
            if (pos.HasValue) { t.position = pos.Value; t.rotation = rot; }
            else { t.position = src.transform.position; t.rotation = src.transform.rotation; }
            World.SyncTree(root);
            return map[original];
        }

        // Builds the object tree with fresh components (constructors run, no messages yet).
        static GameObject Make(GameObject s, Dictionary<Object, Object> map)
        {
            GameObject g = new GameObject(s.name, s.transform is RectTransform) { layer = s.layer, tag = s.tag, m_Active = s.m_Active };
            map[s] = g;
            map[s.transform] = g.transform;
            foreach (Component c in s.m_Comps.Skip(1))
            {
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.m_GameObject = g;
                g.m_Comps.Add(n);
                map[c] = n;
            }
            foreach (Transform ch in s.transform.m_Children) Make(ch.gameObject, map).transform.Link(g.transform);
            return g;
        }

        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

        // Unity serializes public fields not [NonSerialized] and [SerializeField] ones, of serializable types.
        static FieldInfo[] SerializedFields(Type type)
        {
            if (fieldCache.TryGetValue(type, out FieldInfo[] fs)) return fs;
            List<FieldInfo> l = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false)
                        && (f.IsPublic || f.IsDefined(typeof(SerializeField), false))
                        && (IsSer(f.FieldType) || f.DeclaringType == typeof(UnityEventBase)))
                        l.Add(f);
            return fieldCache[type] = l.ToArray();
        }

        static bool IsSer(Type t)
        {
            if (t.IsArray) return t.GetArrayRank() == 1 && IsElem(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsElem(t.GetGenericArguments()[0]);
            return IsElem(t);
        }
        static bool IsElem(Type t) => t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || ByValue(t)
            || !t.IsArray && !t.IsGenericTypeDefinition && !typeof(Delegate).IsAssignableFrom(t) && t.Assembly != typeof(object).Assembly && t.IsDefined(typeof(SerializableAttribute), false);
        static bool ByValue(Type t) => t.IsValueType && t.Namespace != null && (t.Namespace.StartsWith("UnityEngine") || t.Namespace.StartsWith("CodeStage"));

        static void CopyFields(object src, object dst, Type type, Dictionary<Object, Object> map, int depth)
        {
            foreach (FieldInfo f in SerializedFields(type)) f.SetValue(dst, Copy(f.GetValue(src), map, depth));
        }

        // References inside the cloned tree point at the clone; [Serializable] classes are deep-copied.
        static object Copy(object v, Dictionary<Object, Object> map, int depth)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out Object m) ? m : o;
                case string _: return v;
                case Delegate d: return d.Target is Object t && map.TryGetValue(t, out Object nt) ? Delegate.CreateDelegate(d.GetType(), nt, d.Method) : d;
                case Array a:
                    Array r = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) r.SetValue(Copy(a.GetValue(i), map, depth), i);
                    return r;
                case IList l when v.GetType().IsGenericType:
                    IList nl = (IList)Activator.CreateInstance(v.GetType());
                    foreach (object x in l) nl.Add(Copy(x, map, depth));
                    return nl;
            }
            Type type = v.GetType();
            if (type.IsPrimitive || type.IsEnum || ByValue(type)) return v;
            if (depth > 10) return null;
            object c = type.IsValueType ? v : type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
                ? Activator.CreateInstance(type, true) : RuntimeHelpers.GetUninitializedObject(type);
            CopyFields(v, c, type, map, depth + 1);
            return c;
        }
    }
}
