// Stand-in for Unity's MonoBehaviour life cycle and coroutines (the engine is not on this machine).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken, m_Started;

        internal override void Sync()
        {
            if (m_Dead) return;
            if (!gameObject.activeInHierarchy) Coroutines.Stop(this);
            else if (!m_Awoken) { m_Awoken = true; World.Call(this, "Awake"); }
            base.Sync();
        }
        internal override void OnState(bool on) => World.Call(this, on ? "OnEnable" : "OnDisable");

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            return Coroutines.Start(this, routine);
        }
        public static void print(object message) => Debug.Log(message);
    }

    public class YieldInstruction { }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done;
        internal object wait;
        internal int frame;
        internal double until;
        internal Coroutine() { }
    }

    internal static class Coroutines
    {
        internal static List<Coroutine> all = new List<Coroutine>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = owner, routine = routine };
            all.Add(c);
            Step(c);
            return c;
        }

        internal static void Stop(MonoBehaviour owner)
        {
            foreach (Coroutine c in all) if (c.owner == owner) c.done = true;
        }

        // Runs the routine to its next yield and records what it waits for.
        static void Step(Coroutine c)
        {
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); more = false; }
            if (c.done) return;
            if (!more)
            {
                c.done = true;
                foreach (Coroutine w in all.ToArray()) if (!w.done && w.wait == c) Step(w);
                return;
            }
            object y = c.routine.Current;
            c.wait = y;
            c.frame = Time.frameCount + 1;
            switch (y)
            {
                case WaitForSeconds s: c.until = Time.t + s.m_Seconds; break;
                case WaitForEndOfFrame _: if (World.inFrame && !World.endPhase) c.frame = Time.frameCount; break;
                case IEnumerator e:
                    Coroutine child = Start(c.owner, e);
                    c.wait = child.done ? null : child;
                    break;
                case Coroutine ch: if (ch.done) c.wait = null; break;
            }
        }

        internal static void Run(bool endOfFrame)
        {
            foreach (Coroutine c in all.ToArray())
            {
                if (c.done) continue;
                bool ready = c.wait is WaitForEndOfFrame ? endOfFrame && Time.frameCount >= c.frame
                    : endOfFrame ? false
                    : c.wait is WaitForSeconds ? Time.t >= c.until && Time.frameCount >= c.frame
                    : c.wait is Coroutine ch ? ch.done
                    : c.wait is AsyncOperation op ? op.isDone
                    : Time.frameCount >= c.frame;
                if (ready) Step(c);
            }
            all.RemoveAll(c => c.done);
        }
    }
}
