// Part of the stand-in for the Unity engine: box colliders, the character controller and trigger messages (axis-aligned boxes only).
using System.Collections.Generic;

namespace UnityEngine
{
    [System.Flags]
    public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        internal virtual void GetBox(out Vector3 min, out Vector3 max) { min = max = transform.position; }
        internal bool Live { get { return enabled && !destroyed && gameObject.inScene && gameObject.activeInHierarchy; } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        // The world box around the eight transformed corners.
        internal override void GetBox(out Vector3 min, out Vector3 max)
        {
            min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
            max = -min;
            for (int i = 0; i < 8; i++)
            {
                Vector3 c = transform.TransformPoint(center + Vector3.Scale(size * 0.5f,
                    new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1)));
                min = new Vector3(Mathf.Min(min.x, c.x), Mathf.Min(min.y, c.y), Mathf.Min(min.z, c.z));
                max = new Vector3(Mathf.Max(max.x, c.x), Mathf.Max(max.y, c.y), Mathf.Max(max.z, c.z));
            }
        }
    }

    public class CharacterController : Collider
    {
        const float Eps = 1e-4f;
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public bool isGrounded { get; private set; }
        public CollisionFlags collisionFlags { get; private set; }

        // An upright box of radius by height around position + center; rotation and scale are ignored.
        internal override void GetBox(out Vector3 min, out Vector3 max)
        {
            Vector3 c = transform.position + center, h = new Vector3(radius, Mathf.Max(height * 0.5f, radius), radius);
            min = c - h;
            max = c + h;
        }

        // Moves along y, then x, then z, each axis stopping at the first solid box in the way.
        public CollisionFlags Move(Vector3 motion)
        {
            // Steps are not climbed and slopes are not limited here, unlike Unity's controller
            // with its stepOffset and slopeLimit.
            List<BoxCollider> solids = new List<BoxCollider>();
            foreach (GameObject go in EngineHost.scene)
                foreach (Component c in go.components)
                    if (c is BoxCollider b && !b.isTrigger && go != gameObject && b.Live) solids.Add(b);
            Vector3[] smin = new Vector3[solids.Count], smax = new Vector3[solids.Count];
            for (int i = 0; i < solids.Count; i++) solids[i].GetBox(out smin[i], out smax[i]);

            GetBox(out Vector3 min, out Vector3 max);
            float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z }, moved = new float[3];
            CollisionFlags flags = CollisionFlags.None;
            List<Collider> hits = new List<Collider>();
            foreach (int a in new[] { 1, 0, 2 })
            {
                float d = a == 0 ? motion.x : a == 1 ? motion.y : motion.z;
                if (d == 0) continue;
                int hit = -1;
                for (int i = 0; i < solids.Count; i++)
                {
                    float[] olo = { smin[i].x, smin[i].y, smin[i].z }, ohi = { smax[i].x, smax[i].y, smax[i].z };
                    bool across = true;
                    for (int b = 0; b < 3; b++)
                        if (b != a && !(olo[b] < hi[b] - Eps && ohi[b] > lo[b] + Eps)) across = false;
                    if (!across) continue;
                    if (d > 0 && olo[a] >= hi[a] - Eps && olo[a] - hi[a] < d) { d = Mathf.Max(olo[a] - hi[a], 0); hit = i; }
                    if (d < 0 && ohi[a] <= lo[a] + Eps && ohi[a] - lo[a] > d) { d = Mathf.Min(ohi[a] - lo[a], 0); hit = i; }
                }
                lo[a] += d; hi[a] += d; moved[a] = d;
                if (hit < 0) continue;
                flags |= a != 1 ? CollisionFlags.Sides : motion.y < 0 ? CollisionFlags.Below : CollisionFlags.Above;
                hits.Add(solids[hit]);
            }
            transform.position = transform.position + new Vector3(moved[0], moved[1], moved[2]);
            collisionFlags = flags;
            isGrounded = (flags & CollisionFlags.Below) != 0;
            foreach (Collider h in hits)
            {
                ControllerColliderHit info = new ControllerColliderHit { controller = this, collider = h };
                foreach (Component c in gameObject.components.ToArray())
                    if (c is MonoBehaviour mb) mb.Message("OnControllerColliderHit", info);
            }
            return flags;
        }
    }

    public class ControllerColliderHit
    {
        public CharacterController controller { get; internal set; }
        public Collider collider { get; internal set; }
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    /// <summary>
    /// An empty class in this stub, where Unity's Collision carries the contacts, the relative
    /// velocity and the other collider.
    /// </summary>
    public class Collision { }

    public static partial class EngineHost
    {
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        // A trigger box overlapping a character controller: OnTriggerEnter the first frame, OnTriggerStay after, on both objects.
        static void Triggers()
        {
            List<Collider> triggers = new List<Collider>(), bodies = new List<Collider>();
            foreach (GameObject go in scene)
                foreach (Component c in go.components)
                {
                    if (c is BoxCollider b && b.isTrigger && b.Live) triggers.Add(b);
                    if (c is CharacterController cc && cc.Live) bodies.Add(cc);
                }
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            foreach (Collider t in triggers)
            {
                t.GetBox(out Vector3 tmin, out Vector3 tmax);
                foreach (Collider b in bodies)
                {
                    if (b.gameObject == t.gameObject) continue;
                    b.GetBox(out Vector3 bmin, out Vector3 bmax);
                    if (tmin.x < bmax.x && tmax.x > bmin.x && tmin.y < bmax.y && tmax.y > bmin.y && tmin.z < bmax.z && tmax.z > bmin.z)
                        now.Add((t, b));
                }
            }
            HashSet<(Collider, Collider)> before = touching;
            // Pairs that have stopped overlapping simply drop out here with no message. Unity
            // would send OnTriggerExit to both objects.
            touching = now;
            foreach ((Collider t, Collider b) in now)
            {
                string msg = before.Contains((t, b)) ? "OnTriggerStay" : "OnTriggerEnter";
                Send(t.gameObject, msg, b);
                Send(b.gameObject, msg, t);
            }
        }

        static void Send(GameObject go, string msg, object arg)
        {
            if (go.destroyed) return;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb) mb.Message(msg, arg);
        }
    }
}
