// Stand-in for the game engine (not the real one): world-aligned box colliders, plain rigidbodies, triggers and raycasts.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Holds rigidbodies and colliders as plain data and advances them in Simulate: bodies move by
    /// velocity, drag and angular velocity, enabled colliders become world-aligned boxes,
    /// overlapping pairs raise trigger and collision messages, and raycasts test the same boxes.
    /// </summary>
    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }
    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32,
        FreezeRotationZ = 64, FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask m) { return m.value; }
        public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public Quaternion inertiaTensorRotation = Quaternion.identity;
        public bool isKinematic, useGravity = true;
        public RigidbodyConstraints constraints;
        public float mass = 1, drag;
        public void AddForce(Vector3 f) { AddForce(f, ForceMode.Force); }
        /// <summary>
        /// Changes velocity at once, using Time.deltaTime (or 0.02 when it is zero) for Force and
        /// Acceleration, while Unity gathers forces and applies them in the next physics step.
        /// </summary>
        public void AddForce(Vector3 f, ForceMode mode)
        {
            if (isKinematic) return;
            float dt = Time.deltaTime > 0 ? Time.deltaTime : 0.02f;
            if (mode == ForceMode.Impulse) velocity += f / mass;
            else if (mode == ForceMode.VelocityChange) velocity += f;
            else if (mode == ForceMode.Force) velocity += f * dt / mass;
            else velocity += f * dt;
        }
    }

    struct Bounds
    {
        public Vector3 center, extents;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size / 2; }
        public Vector3 min { get { return center - extents; } }
        public Vector3 max { get { return center + extents; } }
        public bool Contains(Vector3 p)
        {
            Vector3 a = min, b = max;
            return p.x >= a.x && p.x <= b.x && p.y >= a.y && p.y <= b.y && p.z >= a.z && p.z <= b.z;
        }
        public bool Intersects(Bounds o)
        {
            Vector3 a = min, b = max, c = o.min, d = o.max;
            return a.x <= d.x && b.x >= c.x && a.y <= d.y && b.y >= c.y && a.z <= d.z && b.z >= c.z;
        }
    }

    public class Collider : Component
    {
        [SerializeField] bool m_Enabled = true;
        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
        public bool isTrigger;
        public Rigidbody attachedRigidbody
        {
            get { for (var t = transform; t != null; t = t.parent) { var r = t.gameObject.GetComponent<Rigidbody>(); if (r != null) return r; } return null; }
        }
        internal virtual Vector3 Center { get { return Vector3.zero; } }
        internal virtual Vector3 Half { get { return Vector3.one * 0.5f; } }
        /// <summary>
        /// Every shape becomes an axis-aligned box from its centre, half size and lossy scale,
        /// ignoring rotation, while Unity tests the real sphere, capsule or oriented box.
        /// </summary>
        internal Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale, h = Half;
                return new Bounds(transform.TransformPoint(Center), 2 * new Vector3(Math.Abs(h.x * s.x), Math.Abs(h.y * s.y), Math.Abs(h.z * s.z)));
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;
        internal override Vector3 Center { get { return center; } }
        internal override Vector3 Half { get { return size / 2; } }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        internal override Vector3 Center { get { return center; } }
        internal override Vector3 Half { get { return Vector3.one * radius; } }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f, height = 2;
        public int direction = 1;
        internal override Vector3 Center { get { return center; } }
        internal override Vector3 Half
        {
            get { var h = Vector3.one * radius; h[direction] = Math.Max(height / 2, radius); return h; }
        }
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
        public Transform transform { get { return collider == null ? null : collider.transform; } }
        public Rigidbody rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
    }

    public static class Physics
    {
        static HashSet<(Collider, Collider)> triggers = new HashSet<(Collider, Collider)>(), touching = new HashSet<(Collider, Collider)>();

        internal static void Clear() { triggers.Clear(); touching.Clear(); }

        static List<Collider> Colliders()
        {
            var r = new List<Collider>();
            foreach (var go in Engine.Live(true)) foreach (var c in go.comps) if (c is Collider col && col.enabled) r.Add(col);
            return r;
        }

        /// <summary>
        /// Applies no gravity whatever useGravity holds, and sends only OnCollisionEnter, never
        /// OnCollisionStay or OnCollisionExit as Unity does.
        /// </summary>
        internal static void Simulate(float dt)
        {
            foreach (var go in Engine.Live(true))
                foreach (var c in go.comps)
                    if (c is Rigidbody rb && !rb.isKinematic)
                    {
                        if (rb.drag > 0) rb.velocity *= Math.Max(0, 1 - rb.drag * dt);
                        if (rb.velocity != Vector3.zero) rb.transform.position += rb.velocity * dt;
                        if (rb.angularVelocity != Vector3.zero)
                            rb.transform.rotation = Quaternion.AngleAxis(rb.angularVelocity.magnitude * dt * Mathf.Rad2Deg, rb.angularVelocity) * rb.transform.rotation;
                    }

            var cols = Colliders();
            var boxes = new Bounds[cols.Count];
            var bodies = new Rigidbody[cols.Count];
            for (int i = 0; i < cols.Count; i++) { boxes[i] = cols[i].bounds; bodies[i] = cols[i].attachedRigidbody; }
            var nowTrig = new HashSet<(Collider, Collider)>();
            var nowTouch = new HashSet<(Collider, Collider)>();
            var calls = new List<(string, Collider, Collider)>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    if (bodies[i] != null && bodies[i] == bodies[j]) continue;
                    if (!boxes[i].Intersects(boxes[j])) continue;
                    var pair = (cols[i], cols[j]);
                    if (cols[i].isTrigger || cols[j].isTrigger)
                    {
                        nowTrig.Add(pair);
                        calls.Add((triggers.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter", cols[i], cols[j]));
                    }
                    else if (bodies[i] != null || bodies[j] != null)
                    {
                        nowTouch.Add(pair);
                        if (!touching.Contains(pair)) calls.Add(("OnCollisionEnter", cols[i], cols[j]));
                    }
                }
            foreach (var pair in triggers)
                if (!nowTrig.Contains(pair) && pair.Item1 && pair.Item2) calls.Add(("OnTriggerExit", pair.Item1, pair.Item2));
            triggers = nowTrig;
            touching = nowTouch;
            foreach (var (msg, a, b) in calls)
            {
                Tell(msg, a, b);
                Tell(msg, b, a);
            }
        }

        static void Tell(string msg, Collider self, Collider other)
        {
            if (!self || !other) return;
            object arg = msg == "OnCollisionEnter" ? new Collision { collider = other } : (object)other;
            Engine.SendAll(self.gameObject, msg, arg);
            var rb = self.attachedRigidbody;
            if (rb != null && rb.gameObject != self.gameObject) Engine.SendAll(rb.gameObject, msg, arg);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask)
        {
            hit = default(RaycastHit);
            Vector3 d = direction.normalized;
            float best = maxDistance;
            bool found = false;
            foreach (var c in Colliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                Bounds b = c.bounds;
                if (b.Contains(origin)) continue;
                if (Slab(origin, d, b, out float t) && t <= best)
                {
                    best = t; found = true;
                    hit = new RaycastHit { collider = c, point = origin + d * t, distance = t };
                }
            }
            return found;
        }
        /// <summary>
        /// Defaults to every layer (~0), while Unity's default mask leaves out the Ignore Raycast
        /// layer.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance) { return Raycast(origin, direction, out hit, maxDistance, ~0); }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit) { return Raycast(origin, direction, out hit, float.PositiveInfinity, ~0); }
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask) { return Raycast(origin, direction, out RaycastHit h, maxDistance, layerMask); }
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance) { return Raycast(origin, direction, out RaycastHit h, maxDistance, ~0); }

        static bool Slab(Vector3 o, Vector3 d, Bounds b, out float t)
        {
            float tmin = 0, tmax = float.PositiveInfinity;
            t = 0;
            Vector3 lo = b.min, hi = b.max;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-9f) { if (o[i] < lo[i] || o[i] > hi[i]) return false; continue; }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                if (t1 > t2) { var s = t1; t1 = t2; t2 = s; }
                tmin = Math.Max(tmin, t1);
                tmax = Math.Min(tmax, t2);
                if (tmin > tmax) return false;
            }
            t = tmin;
            return true;
        }
    }
}
