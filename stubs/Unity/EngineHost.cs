// Stand-in for the Unity player loop (the engine is not on this machine): the host side that builds scenes, runs frames and taps.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DG.Tweening;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static class EngineHost
    {
        public static float FrameTime = 1f / 30f;
        public static List<string> Log = new List<string>();
        public static List<string> Errors = new List<string>();
        public static bool Echo;
        public static bool QuitRequested;
        static string prefsFile;

        public static string PrefsFile
        {
            get => prefsFile;
            set { prefsFile = value; if (value != null) PlayerPrefs.Load(value); }
        }

        public static void Reset(int seed = 1)
        {
            foreach (Transform r in World.roots.ToArray()) World.DestroyNow(r.gameObject, false);
            World.roots.Clear();
            World.destroyQueue.Clear();
            World.scenes.Clear();
            World.sceneNames.Clear();
            World.loads.Clear();
            World.activeScene = "";
            Coroutines.all.Clear();
            Physics.pairs.Clear();
            Time.Reset();
            PlayerPrefs.prefs.Clear();
            prefsFile = null;
            Input.Reset();
            Random.InitState(seed);
            Log.Clear();
            Errors.Clear();
            QuitRequested = false;
            DOTween.Clear();
            com.dorteza.PaymentSdkV2.PaymentJoy.Reset();
            LAldenia.instance = null;
            UserAgent.UserJumpAPI.ServerPageJumps = UserAgent.UserJumpAPI.PrivacyPageJumps = 0;
        }

        public static void RegisterScene(string name, Action build)
        {
            if (!World.sceneNames.Contains(name)) World.sceneNames.Add(name);
            World.scenes[name] = build;
        }

        public static void LoadScene(string name)
        {
            if (World.scenes.ContainsKey(name)) World.Load(name);
            else Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been registered");
        }

        public static void Frame()
        {
            while (World.loads.Count > 0)
            {
                (string name, AsyncOperation op) = World.loads[0];
                World.loads.RemoveAt(0);
                World.Load(name);
                // A queued load is finished before the frame: the scene is built, isDone becomes
                // true and progress becomes 1. Unity spreads an asynchronous load over several
                // frames.
                if (op != null) { op.isDone = true; op.progress = 1f; }
            }
            Time.Advance(FrameTime);
            World.inFrame = true;
            World.endPhase = false;
            try
            {
                List<MonoBehaviour> mbs = World.All().SelectMany(g => g.m_Comps.OfType<MonoBehaviour>()).ToList();
                foreach (MonoBehaviour b in mbs) if (b.m_On && !b.m_Started) { b.m_Started = true; World.Call(b, "Start"); }
                foreach (MonoBehaviour b in mbs) if (b.m_On && b.m_Started) World.Call(b, "Update");
                Coroutines.Run(false);
                DOTween.Step(Time.deltaTime, Time.unscaledDeltaTime);
                // Physics steps here once per frame, after Update and the coroutines. In Unity the
                // physics step and FixedUpdate run before Update, and they can run zero or several
                // times in one frame.
                Physics.Step();
                foreach (MonoBehaviour b in mbs) if (b.m_On && b.m_Started) World.Call(b, "LateUpdate");
                World.endPhase = true;
                Coroutines.Run(true);
                World.EndOfFrame();
            }
            finally
            {
                Input.down.Clear();
                World.inFrame = false;
            }
        }

        public static void Run(float seconds) { for (int n = (int)Math.Ceiling(seconds / FrameTime - 1e-4); n > 0; n--) Frame(); }

        /// <summary>
        /// No raycast picks the target. The given object and its parents get down, up and click
        /// directly. Unity's EventSystem would first find the topmost raycast hit under the
        /// pointer.
        /// </summary>
        public static void Tap(GameObject go)
        {
            Check(go);
            PointerEventData d = new PointerEventData();
            Exec<IPointerDownHandler>(go, h => h.OnPointerDown(d));
            Exec<IPointerUpHandler>(go, h => h.OnPointerUp(d));
            Exec<IPointerClickHandler>(go, h => h.OnPointerClick(d));
            Frame();
        }

        public static void Drag(GameObject go, float dx)
        {
            Check(go);
            Input.mousePosition = new Vector3(500, 300, 0);
            PointerEventData d = new PointerEventData();
            Exec<IBeginDragHandler>(go, h => h.OnBeginDrag(d));
            Frame();
            Input.mousePosition += new Vector3(dx, 0, 0);
            Exec<IDragHandler>(go, h => h.OnDrag(d));
            Frame();
            Frame(); // the release: nothing handles a drag's end
        }

        // Typing into an input field: its text set, then the end of the edit.
        public static void Type(GameObject go, string text)
        {
            Check(go);
            UI.InputField f = go.GetComponent<UI.InputField>();
            f.text = text;
            try { f.onEndEdit.Invoke(text); } catch (Exception e) { Debug.LogException(e); }
            Frame();
        }

        public static void Back()
        {
            Input.down.Add(KeyCode.Escape);
            Frame();
        }

        public static GameObject Find(string path)
        {
            string[] p = path.Split('/', 2);
            foreach (Transform r in World.roots)
                if (r.name == p[0] && (p.Length == 1 ? r : r.Find(p[1])) is Transform f) return f.gameObject;
            return null;
        }

        static void Check(GameObject go)
        {
            if (!go || !go.activeInHierarchy) throw new InvalidOperationException("cannot touch '" + (go ? go.name : "null") + "': it is not active");
        }

        // As ExecuteEvents.ExecuteHierarchy: the first object up the parents with an enabled handler of that kind.
        static void Exec<T>(GameObject go, Action<T> run) where T : class, IEventSystemHandler
        {
            for (Transform t = go.transform; t is not null; t = t.m_Parent)
            {
                List<Component> hs = t.gameObject.m_Comps.Where(c => c is T && (c is not Behaviour b || b.isActiveAndEnabled)).ToList();
                if (hs.Count == 0) continue;
                foreach (Component h in hs)
                    try { run(h as T); } catch (Exception e) { Debug.LogException(e); }
                return;
            }
        }

        internal static void Write(string s, bool error)
        {
            Log.Add(s);
            if (error) Errors.Add(s);
            if (Echo) Console.WriteLine(error ? "[error] " + s : s);
        }
    }

    internal static class World
    {
        internal static List<Transform> roots = new List<Transform>();
        internal static List<Object> destroyQueue = new List<Object>();
        internal static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static List<string> sceneNames = new List<string>();
        internal static List<(string, AsyncOperation)> loads = new List<(string, AsyncOperation)>();
        internal static string activeScene = "";
        internal static bool inFrame, endPhase;

        internal static IEnumerable<GameObject> All() => roots.ToArray().SelectMany(r => Tree(r.gameObject));
        internal static IEnumerable<GameObject> Tree(GameObject g)
        {
            yield return g;
            foreach (Transform c in g.transform.m_Children.ToArray())
                foreach (GameObject x in Tree(c.gameObject)) yield return x;
        }

        internal static void SyncTree(GameObject g)
        {
            foreach (Component c in g.m_Comps.ToArray()) if (c is Behaviour b) b.Sync();
            foreach (Transform ch in g.transform.m_Children.ToArray()) SyncTree(ch.gameObject);
        }

        static readonly Dictionary<(Type, string), (MethodInfo m, int n)[]> msgCache = new Dictionary<(Type, string), (MethodInfo, int)[]>();

        // Unity messages: found by name (private too, base classes too) and cached per type.
        internal static void Call(Component c, string name, object arg = null, bool withArg = false)
        {
            (Type, string) key = (c.GetType(), name);
            if (!msgCache.TryGetValue(key, out (MethodInfo m, int n)[] ms))
            {
                List<(MethodInfo, int)> l = new List<(MethodInfo, int)>();
                for (Type t = c.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (mi.Name == name && !mi.IsAbstract && mi.GetParameters().Length <= 1) l.Add((mi, mi.GetParameters().Length));
                msgCache[key] = ms = l.ToArray();
            }
            if (ms.Length == 0) return;
            (MethodInfo m, int n) pick = ms.FirstOrDefault(x => x.n == (withArg ? 1 : 0));
            if (pick.m == null) pick = ms[0];
            try
            {
                object r = pick.m.Invoke(c, pick.n == 1 ? new[] { arg } : null);
                if (r is IEnumerator e && c is MonoBehaviour mb && mb.gameObject.activeInHierarchy) mb.StartCoroutine(e);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            catch (ArgumentException e) { Debug.LogException(e); }
        }

        internal static void DestroyNow(Object o, bool messages)
        {
            if (!o) return;
            if (o is GameObject g)
            {
                List<GameObject> tree = Tree(g).ToList();
                foreach (GameObject x in tree)
                    foreach (Component c in x.m_Comps.ToArray())
                        if (c is Behaviour b && b.m_On) { b.m_On = false; if (messages) b.OnState(false); }
                foreach (GameObject x in tree)
                {
                    foreach (Component c in x.m_Comps.ToArray()) Kill(c, messages);
                    x.m_Dead = true;
                }
                g.transform.Siblings.Remove(g.transform);
            }
            else if (o is Transform) Debug.LogError("Destroying the transform component is not permitted.");
            else if (o is Component c)
            {
                Kill(c, messages);
                c.gameObject.m_Comps.Remove(c);
            }
            else o.m_Dead = true;
        }

        /// <summary>
        /// Destroying here only disables and stops coroutines; no OnDestroy message is ever called.
        /// Unity calls OnDestroy on each destroyed script that had awoken.
        /// </summary>
        static void Kill(Component c, bool messages)
        {
            if (c is Behaviour b && b.m_On) { b.m_On = false; if (messages) b.OnState(false); }
            if (c is MonoBehaviour mb) Coroutines.Stop(mb);
            c.m_Dead = true;
        }

        internal static void EndOfFrame()
        {
            Object[] q = destroyQueue.ToArray();
            destroyQueue.Clear();
            foreach (Object o in q) DestroyNow(o, true);
        }

        // A scene load: every root not kept by DontDestroyOnLoad goes, then the registered builder runs.
        internal static void Load(string name)
        {
            foreach (Transform r in roots.ToArray()) if (!r.gameObject.m_Keep) DestroyNow(r.gameObject, true);
            activeScene = name;
            scenes[name]();
            Time.lt = 0;
        }

        internal static AsyncOperation RequestLoad(string name)
        {
            AsyncOperation op = new AsyncOperation();
            if (name != null && scenes.ContainsKey(name)) loads.Add((name, op));
            else Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
            return op;
        }
        internal static AsyncOperation RequestLoad(int index) => RequestLoad(index >= 0 && index < sceneNames.Count ? sceneNames[index] : "#" + index);
    }
}
