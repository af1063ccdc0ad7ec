// Stand-in for the Unity engine's physics (not the engine itself), kept plain:
// - colliders are boxes; a turned box counts as the world-aligned box that holds it;
// - a body is moved by gravity, its velocity and the forces of the last frame, then pushed out of
//   any solid box that it entered, along the shortest way, its speed into that box ended; only the
//   colliders on the body's own object belong to it, and nothing pushes back or turns it;
// - the trigger messages (Enter, Stay, Exit) go to both objects where a body's collider overlaps
//   another collider and one of the two is a trigger; OnCollisionEnter is not sent;
// - a ray finds the nearest active box on its way, triggers included, but not a box that holds its origin.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force }

    public enum RigidbodyConstraints { None = 0, FreezeRotation = 112 }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1f;
        public bool useGravity = true;
        public bool isKinematic;
        public RigidbodyConstraints constraints;
        internal Vector3 force;

        public Vector3 position { get => transform.position; set => transform.position = value; }

        /// <summary>Acts as force / mass over the next fixed step.</summary>
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) => this.force = this.force + force;
    }

    public abstract class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        public abstract Bounds bounds { get; }

        internal bool Live => enabled && !destroyed && gameObject.activeInHierarchy;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);

        /// <summary>The world-aligned box that holds this box as its transform places and turns it.</summary>
        public override Bounds bounds
        {
            get
            {
                Quaternion r = transform.rotation;
                Vector3 c = transform.position + r * center;
                Vector3 Turned(float x, float y, float z)
                {
                    Vector3 v = r * new Vector3(x, y, z);
                    return new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z));
                }
                Vector3 half = Turned(size.x / 2, 0, 0) + Turned(0, size.y / 2, 0) + Turned(0, 0, size.z / 2);
                return new Bounds { min = c - half, max = c + half };
            }
        }
    }

    public struct Bounds
    {
        public Vector3 min, max;
    }

    public class Collision
    {
        public Collider collider;
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Collider collider;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static void Reset() => touching.Clear();

        static float Get(Vector3 v, int axis) => axis == 0 ? v.x : axis == 1 ? v.y : v.z;

        static Vector3 With(Vector3 v, int axis, float value)
        {
            if (axis == 0) v.x = value; else if (axis == 1) v.y = value; else v.z = value;
            return v;
        }

        static bool Overlap(Bounds a, Bounds b) =>
            Enumerable.Range(0, 3).All(i => Get(a.min, i) < Get(b.max, i) && Get(b.min, i) < Get(a.max, i));

        internal static void Step(float dt)
        {
            Collider[] colliders = Object.FindObjectsOfType<Collider>().Where(c => c.enabled).ToArray();
            Rigidbody[] bodies = Object.FindObjectsOfType<Rigidbody>();
            foreach (Rigidbody body in bodies.Where(b => !b.isKinematic))
            {
                body.velocity = body.velocity + gravity * (body.useGravity ? dt : 0f) + body.force * (dt / body.mass);
                body.force = Vector3.zero;
                body.position = body.position + body.velocity * dt;
                foreach (Collider own in body.gameObject.components.OfType<Collider>().Where(c => c.Live && !c.isTrigger))
                    foreach (Collider other in colliders.Where(c => !c.isTrigger && c.gameObject != body.gameObject))
                        PushOut(body, own, other);
            }
            var now = new HashSet<(Collider, Collider)>();
            foreach (Rigidbody body in bodies)
                foreach (Collider own in body.gameObject.components.OfType<Collider>().Where(c => c.Live))
                    foreach (Collider other in colliders.Where(c => c.gameObject != body.gameObject && (c.isTrigger || own.isTrigger)))
                        if (other.Live && Overlap(own.bounds, other.bounds) && !now.Contains((other, own)))
                            now.Add((own, other));
            foreach (var pair in now)
                Tell(pair, touching.Contains(pair) || touching.Contains((pair.Item2, pair.Item1)) ? "OnTriggerStay" : "OnTriggerEnter");
            foreach (var pair in touching.Where(p => !now.Contains(p) && !now.Contains((p.Item2, p.Item1))))
                if (!pair.Item1.destroyed && !pair.Item2.destroyed) Tell(pair, "OnTriggerExit");
            touching = now;
        }

        static void Tell((Collider a, Collider b) pair, string message)
        {
            foreach (MonoBehaviour m in pair.a.gameObject.components.OfType<MonoBehaviour>().ToList()) m.Send(message, pair.b);
            foreach (MonoBehaviour m in pair.b.gameObject.components.OfType<MonoBehaviour>().ToList()) m.Send(message, pair.a);
        }

        static void PushOut(Rigidbody body, Collider own, Collider other)
        {
            var (a, b) = (own.bounds, other.bounds);
            if (!other.Live || !Overlap(a, b)) return;
            int axis = 0;
            float shift = float.MaxValue;
            for (int i = 0; i < 3; i++)
            {
                float up = Get(b.max, i) - Get(a.min, i), down = Get(b.min, i) - Get(a.max, i);
                float s = up < -down ? up : down;
                if (Math.Abs(s) < Math.Abs(shift)) { shift = s; axis = i; }
            }
            body.position = With(body.position, axis, Get(body.position, axis) + shift);
            if (Get(body.velocity, axis) * shift < 0) body.velocity = With(body.velocity, axis, 0f);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance) =>
            Raycast(origin, direction, out _, maxDistance);

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            Vector3 d = direction / direction.magnitude;
            float best = maxDistance;
            foreach (Collider c in Object.FindObjectsOfType<Collider>().Where(c => c.Live))
            {
                Bounds box = c.bounds;
                float near = 0f, far = maxDistance;
                bool inside = true;
                for (int i = 0; i < 3 && near <= far; i++)
                {
                    float o = Get(origin, i), dir = Get(d, i), lo = Get(box.min, i), hi = Get(box.max, i);
                    inside &= o >= lo && o <= hi;
                    if (dir == 0f) { if (o < lo || o > hi) near = far + 1; continue; }
                    float t1 = (lo - o) / dir, t2 = (hi - o) / dir;
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (inside || near > far || near > best) continue;
                best = near;
                hitInfo = new RaycastHit { point = origin + d * near, collider = c };
            }
            return hitInfo.collider != null;
        }
    }
}
