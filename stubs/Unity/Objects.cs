// Stand-in for Unity's object model (the engine is not on this machine): Object, GameObject, Component, Behaviour.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public partial class Object
    {
        internal bool m_Dead;
        string m_Name = "";
        public virtual string name { get => m_Name; set => m_Name = value; }
        public override string ToString() => m_Dead ? "null" : name + " (" + GetType().FullName + ")";

        // A destroyed object compares equal to null, as in Unity.
        public static implicit operator bool(Object exists) => !ReferenceEquals(exists, null) && !exists.m_Dead;
        public static bool operator ==(Object x, Object y) { bool nx = !x, ny = !y; return nx || ny ? nx && ny : ReferenceEquals(x, y); }
        public static bool operator !=(Object x, Object y) => !(x == y);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && !this;
        public override int GetHashCode() => base.GetHashCode();

        public static void Destroy(Object obj) { if (obj) World.destroyQueue.Add(obj); }
        /// <summary>
        /// DontDestroyOnLoad here marks the root of whatever hierarchy the object sits in, unlike
        /// Unity, which keeps only root objects and warns when given a child.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject g = target as GameObject ?? (target as Component)?.gameObject;
            if (g) g.transform.root.gameObject.m_Keep = true;
        }
        public static T[] FindObjectsOfType<T>() where T : Object =>
            World.All().Where(g => g.activeInHierarchy).SelectMany(g => g.m_Comps).OfType<T>().ToArray();
    }

    public sealed class GameObject : Object
    {
        internal List<Component> m_Comps = new List<Component>();
        internal bool m_Active = true, m_Keep;
        public int layer;
        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }
        public GameObject(string name, params Type[] components) : this(name, components.Contains(typeof(RectTransform)))
        {
            foreach (Type t in components) if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
        }
        internal GameObject(string name, bool rect)
        {
            this.name = name;
            Transform t = rect ? new RectTransform() : new Transform();
            t.m_GameObject = this;
            m_Comps.Add(t);
            World.roots.Add(t);
        }

        public Transform transform => (Transform)m_Comps[0];
        public GameObject gameObject => this;
        public bool activeSelf => m_Active;
        public bool activeInHierarchy => m_Active && !m_Dead && (transform.m_Parent is null || transform.m_Parent.gameObject.activeInHierarchy);
        public void SetActive(bool value)
        {
            if (m_Active == value) return;
            m_Active = value;
            World.SyncTree(this);
        }

        /// <summary>
        /// Only an object's whole name is matched, so "A/B" finds a child only if an object is
        /// literally named that, unlike Unity's GameObject.Find, which also reads hierarchy paths.
        /// </summary>
        public static GameObject Find(string name) => World.All().FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        public T GetComponent<T>()
        {
            foreach (Component c in m_Comps) if (c is T t) return t;
            return default;
        }
        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) =>
            World.Tree(this).Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.m_Comps.OfType<T>()).ToArray();

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type componentType)
        {
            Component c = (Component)Activator.CreateInstance(componentType, true);
            c.m_GameObject = this;
            m_Comps.Add(c);
            if (c is Behaviour b) b.Sync();
            return c;
        }

        public void SendMessage(string methodName) => SendMessage(methodName, null, false);
        public void SendMessage(string methodName, object value) => SendMessage(methodName, value, true);
        void SendMessage(string methodName, object value, bool withArg)
        {
            foreach (Component c in m_Comps.ToArray()) if (c is MonoBehaviour) World.Call(c, methodName, value, withArg);
        }
    }

    public class Component : Object
    {
        internal GameObject m_GameObject;
        public GameObject gameObject => m_GameObject;
        public Transform transform => m_GameObject.transform;
        public override string name { get => m_GameObject.name; set => m_GameObject.name = value; }
        public bool CompareTag(string tag) => m_GameObject.tag == tag;
        public T GetComponent<T>() => m_GameObject.GetComponent<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => m_GameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => m_GameObject.GetComponentsInChildren<T>(includeInactive);
    }

    public class Behaviour : Component
    {
        [SerializeField] bool m_Enabled = true;
        internal bool m_On;
        public bool enabled { get => m_Enabled; set { if (m_Enabled != value) { m_Enabled = value; Sync(); } } }
        public bool isActiveAndEnabled => m_On;
        // m_On follows "active in hierarchy and enabled"; OnState hears each change.
        internal virtual void Sync()
        {
            bool on = !m_Dead && m_Enabled && gameObject.activeInHierarchy;
            if (on != m_On) { m_On = on; OnState(on); }
        }
        internal virtual void OnState(bool on) { }
    }
}
