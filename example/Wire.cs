/*
 * Builds in code what a scene file would hold: UI objects with RectTransforms, components whose
 * serialized reference fields Fill gives child objects, inspector-style button and event-trigger
 * handlers, and plain scene objects with optional colliders. Fill reads fields by reflection, so
 * it runs after the component is added, and it leaves alone any field already assigned by hand.
 * The helpers that take Object accept a GameObject or any Component and act on its GameObject.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Example
{
    // What a scene file holds, made in code: objects, components and the inspector's references and handlers.
    public static class Wire
    {
        /// <summary>
        /// Fill matches these by exact type, so a field typed as some other Component type, even
        /// one related to these, gets no child.
        /// </summary>
        static readonly Type[] auto = { typeof(GameObject), typeof(Transform), typeof(RectTransform), typeof(Text), typeof(Image), typeof(RawImage), typeof(Button) };

        // A UI object (RectTransform) under parent.
        public static GameObject Ui(string name, Transform parent, bool active = true)
        {
            // The RectTransform replaces the plain Transform at creation; Fill relies on this when
            // it hands the new child's transform to a RectTransform field.
            GameObject g = new GameObject(name, typeof(RectTransform));
            // Passing false keeps the local position, rotation and scale as created instead of
            // preserving the world placement under the new parent.
            g.transform.SetParent(parent, false);
            g.SetActive(active);
            return g;
        }

        public static T Panel<T>(string name, Transform parent, bool active = true) where T : Component => Fill(Ui(name, parent, active).AddComponent<T>());

        // Each unassigned serialized GameObject/Transform/UI field gets its own child named as the field; a null array
        // becomes empty, as Unity deserializes it.
        public static T Fill<T>(T c) where T : Component
        {
            // Walks from the concrete type up to, but not including, MonoBehaviour; DeclaredOnly
            // keeps each level to its own fields so none is visited twice.
            for (Type t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Skips fields Unity would not serialize and fields already holding a value; a
                    // destroyed UnityEngine.Object compares equal to null, so it counts as
                    // unassigned and is replaced.
                    if (f.IsNotSerialized || !f.IsPublic && !f.IsDefined(typeof(SerializeField)) || f.GetValue(c) is object v && !(v is Object o && o == null)) continue;
                    if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                    else if (auto.Contains(f.FieldType))
                    {
                        GameObject g = Ui(f.Name, c.transform);
                        // For example, an Image field named icon gets a child called icon with an
                        // Image added; a RectTransform field gets g.transform, which is already a
                        // RectTransform.
                        f.SetValue(c, f.FieldType == typeof(GameObject) ? g : typeof(Transform).IsAssignableFrom(f.FieldType) ? g.transform : g.AddComponent(f.FieldType));
                    }
                }
            return c;
        }

        // A private [SerializeField] value.
        public static void Set(object o, string field, object value) =>
            o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(o, value);

        /// <summary>
        /// Reuses an existing Text, so a second call replaces the text instead of adding a
        /// component.
        /// </summary>
        public static GameObject Label(GameObject g, string text)
        {
            (g.GetComponent<Text>() ?? g.AddComponent<Text>()).text = text;
            return g;
        }
        public static GameObject Label(Component c, string text) => Label(c.gameObject, text);

        // Button.onClick as the inspector wires it.
        public static GameObject Click(GameObject g, UnityAction call)
        {
            (g.GetComponent<Button>() ?? g.AddComponent<Button>()).onClick.AddListener(call);
            // Each call adds another listener, so two calls on one object run both handlers per
            // click.
            return g;
        }

        // An EventTrigger entry as the inspector wires it.
        public static void On(GameObject g, EventTriggerType id, UnityAction<BaseEventData> call)
        {
            // A new Entry is added per call, even when one for the same event id exists; every
            // matching entry fires.
            EventTrigger.Entry e = new EventTrigger.Entry { eventID = id };
            e.callback.AddListener(call);
            (g.GetComponent<EventTrigger>() ?? g.AddComponent<EventTrigger>()).triggers.Add(e);
        }

        /// <summary>
        /// Anything that is neither a GameObject nor a Component fails the cast and throws.
        /// </summary>
        static GameObject Go(Object o) => o as GameObject ?? ((Component)o).gameObject;
        public static void Hide(params Object[] os) { foreach (Object o in os) Go(o).SetActive(false); }
        public static void Under(Object parent, params Object[] os) { foreach (Object o in os) Go(o).transform.SetParent(Go(parent).transform, false); }
        /// <summary>
        /// make is called with 0 to n-1 in order; an n of 0 gives an empty array.
        /// </summary>
        public static T[] Many<T>(int n, Func<int, T> make) => Enumerable.Range(0, n).Select(make).ToArray();

        // A scene object at pos; a root starts inactive and its scene activates it once wired.
        public static GameObject Thing(string name, Transform parent, Vector3 pos, string layer = null, float radius = 0, bool trigger = false)
        {
            GameObject g = new GameObject(name);
            // A root is deactivated before any component is added, so those components do not get
            // Awake until the scene activates it.
            if (parent == null) g.SetActive(false);
            else g.transform.SetParent(parent, false);
            // For a root this is the world position; for a child it is relative to the parent.
            g.transform.localPosition = pos;
            if (layer != null) g.layer = LayerMask.NameToLayer(layer);
            // A radius of 0 or less adds no collider.
            if (radius > 0)
            {
                SphereCollider c = g.AddComponent<SphereCollider>();
                c.radius = radius;
                c.isTrigger = trigger;
            }
            return g;
        }

        public static AudioClip Clip(string name) => new AudioClip(name);
        /// <summary>
        /// Names get the index appended: Clips("hit", 3) gives hit0, hit1 and hit2.
        /// </summary>
        public static AudioClip[] Clips(string name, int n) => Many(n, i => Clip(name + i));
    }
}
