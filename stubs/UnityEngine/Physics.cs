// Stand-in for Unity's engine: box and sphere colliders (world-axis aligned, rotation ignored), trigger overlap, raycasts, rigidbodies that mark what triggers touch.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Bounds
    {
        public Vector3 center;
        public Vector3 extents;

        public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }

        public Vector3 size { get { return extents * 2f; } set { extents = value * 0.5f; } }
        public Vector3 min { get { return center - extents; } }
        public Vector3 max { get { return center + extents; } }

        public bool Intersects(Bounds b)
        {
            return min.x <= b.max.x && max.x >= b.min.x && min.y <= b.max.y && max.y >= b.min.y && min.z <= b.max.z && max.z >= b.min.z;
        }
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }

        public Vector3 GetPoint(float distance) { return origin + direction * distance; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }

    /// <summary>Nothing moves it here (the game's bodies are kinematic); a trigger touches only colliders with one.</summary>
    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public abstract class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        /// <summary>The Rigidbody on this object or the nearest ancestor.</summary>
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (var t = transform; t != null; t = t.parent)
                {
                    var r = t.GetComponent<Rigidbody>();
                    if (r != null) return r;
                }
                return null;
            }
        }

        /// <summary>World-space axis-aligned box.</summary>
        public abstract Bounds bounds { get; }

        /// <summary>Entry distance along the ray, or -1 (also when the origin is inside).</summary>
        internal abstract float Cast(Ray ray);

        internal bool Live { get { return this != null && enabled && gameObject.activeInHierarchy; } }

        internal Vector3 Abs(Vector3 v) { return new Vector3(Mathf.Abs(v.x), Mathf.Abs(v.y), Mathf.Abs(v.z)); }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        public override Bounds bounds
        {
            get { return new Bounds(transform.TransformPoint(center), Vector3.Scale(size, Abs(transform.lossyScale))); }
        }

        internal override float Cast(Ray ray)
        {
            Bounds b = bounds;
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                float o = At(ray.origin, i), d = At(ray.direction, i), lo = At(b.min, i), hi = At(b.max, i);
                if (Mathf.Abs(d) < 1e-8f) { if (o < lo || o > hi) return -1f; continue; }
                float t1 = (lo - o) / d, t2 = (hi - o) / d;
                near = Mathf.Max(near, Mathf.Min(t1, t2));
                far = Mathf.Min(far, Mathf.Max(t1, t2));
            }
            return near <= far && near >= 0f ? near : -1f;
        }

        static float At(Vector3 v, int i) { return i == 0 ? v.x : i == 1 ? v.y : v.z; }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;

        internal Vector3 worldCenter { get { return transform.TransformPoint(center); } }

        internal float worldRadius
        {
            get { Vector3 s = Abs(transform.lossyScale); return radius * Mathf.Max(s.x, Mathf.Max(s.y, s.z)); }
        }

        public override Bounds bounds { get { return new Bounds(worldCenter, Vector3.one * worldRadius * 2f); } }

        internal override float Cast(Ray ray)
        {
            Vector3 m = ray.origin - worldCenter;
            float r = worldRadius, b = Vector3.Dot(m, ray.direction), c = Vector3.Dot(m, m) - r * r;
            if (c <= 0f) return -1f;
            float disc = b * b - c;
            if (disc < 0f || b > 0f) return -1f;
            return -b - Mathf.Sqrt(disc);
        }
    }

    public class Physics
    {
        /// <summary>Nearest hit among active colliders, triggers included (Unity's default).</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            float best = float.PositiveInfinity;
            bool hit = false;
            foreach (var c in LiveColliders())
            {
                float t = c.Cast(ray);
                if (t < 0f || t > best) continue;
                best = t; hit = true;
                hitInfo = new RaycastHit { collider = c, distance = t, point = ray.GetPoint(t) };
            }
            return hit;
        }

        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>(new PairComparer());

        static List<Collider> LiveColliders()
        {
            var list = new List<Collider>();
            foreach (Collider c in Object.FindObjectsOfType(typeof(Collider))) if (c.Live) list.Add(c);
            return list;
        }

        /// <summary>
        /// Called by PlayerLoop after each FixedUpdate step: sends OnTriggerEnter(Collider other) to
        /// both objects (and to an ancestor holding the Rigidbody) for pairs that begin to overlap,
        /// where one is a trigger and one has a Rigidbody, as in Unity.
        /// </summary>
        internal static void Simulate()
        {
            var cols = LiveColliders();
            var now = new HashSet<(Collider, Collider)>(new PairComparer());
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Collider a = cols[i], b = cols[j];
                    if (!a.isTrigger && !b.isTrigger) continue;
                    Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    if ((object)ra == null && (object)rb == null || ReferenceEquals(ra, rb)) continue;
                    if (!Overlap(a, b)) continue;
                    now.Add((a, b));
                    if (!touching.Contains((a, b))) Send("OnTriggerEnter", a, b);
                }
            // Only OnTriggerEnter is ever sent. A pair that stops overlapping just drops out of
            // touching, and overlapping pairs get nothing on later steps. Unity also sends
            // OnTriggerStay while a pair overlaps and OnTriggerExit when it separates.
            touching = now;
        }

        static void Send(string message, Collider a, Collider b) { Notify(a, message, b); Notify(b, message, a); }

        static void Notify(Collider self, string message, Collider other)
        {
            if (self == null) return;
            self.gameObject.SendMessage(message, other, SendMessageOptions.DontRequireReceiver);
            var r = self.attachedRigidbody;
            if (r != null && r.gameObject != self.gameObject) r.gameObject.SendMessage(message, other, SendMessageOptions.DontRequireReceiver);
        }

        static bool Overlap(Collider a, Collider b)
        {
            var sa = a as SphereCollider;
            var sb = b as SphereCollider;
            if (sa != null && sb != null)
            {
                float r = sa.worldRadius + sb.worldRadius;
                return (sa.worldCenter - sb.worldCenter).sqrMagnitude <= r * r;
            }
            if (sa != null || sb != null)
            {
                var s = sa ?? sb;
                Bounds box = (sa != null ? b : a).bounds;
                Vector3 c = s.worldCenter;
                Vector3 closest = Vector3.Max(box.min, Vector3.Min(box.max, c));
                return (closest - c).sqrMagnitude <= s.worldRadius * s.worldRadius;
            }
            return a.bounds.Intersects(b.bounds);
        }

        class PairComparer : IEqualityComparer<(Collider, Collider)>
        {
            public bool Equals((Collider, Collider) x, (Collider, Collider) y)
            {
                return ReferenceEquals(x.Item1, y.Item1) && ReferenceEquals(x.Item2, y.Item2)
                    || ReferenceEquals(x.Item1, y.Item2) && ReferenceEquals(x.Item2, y.Item1);
            }

            public int GetHashCode((Collider, Collider) p)
            {
                return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(p.Item1) ^ System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(p.Item2);
            }
        }
    }
}
