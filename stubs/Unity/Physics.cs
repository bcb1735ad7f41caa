// Stand-in for Unity's physics (the engine is not on this machine): every collider is a sphere at its transform's position.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public float radius = 0.5f;
        public bool isTrigger;
        internal bool Live => this && gameObject.activeInHierarchy;
    }
    public class SphereCollider : Collider { }

    public class Rigidbody : Component
    {
        public bool useGravity = true;
    }

    public struct LayerMask
    {
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null, "Player", "Enemy", "Scene", "Trigger" };
        int m_Mask;
        public static implicit operator int(LayerMask mask) => mask.m_Mask;
        public static implicit operator LayerMask(int intVal) => new LayerMask { m_Mask = intVal };
        public static int NameToLayer(string layerName) => layerName == null ? -1 : Array.IndexOf(names, layerName);
    }

    public static class Physics
    {
        internal static List<(Collider a, Collider b)> pairs = new List<(Collider, Collider)>();

        static List<Collider> Live() => World.All().Where(g => g.activeInHierarchy).SelectMany(g => g.m_Comps.OfType<Collider>()).ToList();
        static bool Meet(Collider a, Vector3 p, float r) => Vector3.Distance(a.transform.position, p) <= a.radius + r;

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask) =>
            Live().Where(c => (layerMask & 1 << c.gameObject.layer) != 0 && Meet(c, position, radius)).ToArray();

        // Trigger messages: Enter when an overlap starts, Stay on each later frame.
        internal static void Step()
        {
            List<Collider> cs = Live();
            List<(Collider a, Collider b)> now = new List<(Collider, Collider)>();
            for (int i = 0; i < cs.Count; i++)
                for (int j = i + 1; j < cs.Count; j++)
                    if ((cs[i].isTrigger || cs[j].isTrigger) && Meet(cs[i], cs[j].transform.position, cs[j].radius)) now.Add((cs[i], cs[j]));
            HashSet<(Collider, Collider)> before = new HashSet<(Collider, Collider)>(pairs);
            pairs = now;
            // OnTriggerExit is never sent when an overlap ends, and neither collider needs a
            // Rigidbody, unlike Unity, which sends Exit and needs one for trigger messages.
            foreach ((Collider a, Collider b) p in now) Send(p, before.Contains(p) ? "OnTriggerStay" : "OnTriggerEnter");
        }

        static void Send((Collider a, Collider b) p, string message)
        {
            foreach ((Collider self, Collider other) in new[] { (p.a, p.b), (p.b, p.a) })
                if (self.Live)
                    foreach (MonoBehaviour mb in self.gameObject.m_Comps.OfType<MonoBehaviour>().ToArray()) World.Call(mb, message, other, true);
        }
    }
}
