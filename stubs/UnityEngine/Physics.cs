// Stand-in for the game engine's physics: every collider is a sphere around its object, bodies
// take forces and torques (no gravity) that each physics step integrates, rays hit the nearest
// collider, and overlapping colliders get OnCollisionEnter and OnCollisionStay.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Forces change velocity the moment they are added, scaled by Time.deltaTime, unlike Unity,
    /// which applies them during its next fixed physics step.
    /// </summary>
    public class Collider : Component
    {
        public float size = 1;
        public bool enabled = true;

        internal float radius
        {
            get { Vector3 s = transform.lossyScale; return size * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); }
        }

        public Bounds bounds => new Bounds { center = transform.position, extents = Vector3.one * radius };
    }

    public struct Bounds
    {
        public Vector3 center;
        public Vector3 extents;
    }

    public class Rigidbody : Component
    {
        public float mass = 1;
        public float drag;
        public float angularDrag = 0.05f;
        public Vector3 velocity;
        public Vector3 angularVelocity;

        public void AddForce(Vector3 force) => velocity += force / mass * Time.deltaTime;
        public void AddForce(float x, float y, float z) => AddForce(new Vector3(x, y, z));
        public void AddRelativeForce(float x, float y, float z) => AddForce(transform.rotation * new Vector3(x, y, z));
        /// <summary>
        /// Divides by mass, where Unity divides torque by the body's inertia tensor.
        /// </summary>
        public void AddTorque(float x, float y, float z) => angularVelocity += new Vector3(x, y, z) / mass * Time.deltaTime;
        public void AddRelativeTorque(float x, float y, float z) => AddTorque(transform.rotation * new Vector3(x, y, z));

        void AddTorque(Vector3 torque) => AddTorque(torque.x, torque.y, torque.z);

        internal void Integrate(float dt)
        {
            if (angularVelocity.magnitude > 7) angularVelocity = angularVelocity.normalized * 7;
            transform.position = transform.position + velocity * dt;
            float degrees = angularVelocity.magnitude * dt * 180 / Mathf.PI;
            if (degrees > 0) transform.rotation = Quaternion.AngleAxis(degrees, angularVelocity) * transform.rotation;
            velocity *= Math.Max(0, 1 - drag * dt);
            angularVelocity *= Math.Max(0, 1 - angularDrag * dt);
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
        public Vector3 point;
    }

    public class Collision
    {
        public Collider collider;
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public static class Physics
    {
        static readonly HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();
        static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        internal static void Reset()
        {
            ignored.Clear();
            contacts.Clear();
        }

        static List<Collider> Colliders() => Engine.objects.Where(g => g.activeInHierarchy)
            .SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled && !c.destroyed).ToList();

        public static void IgnoreCollision(Collider a, Collider b)
        {
            ignored.Add((a, b));
            ignored.Add((b, a));
        }

        // The nearest enabled collider along the ray; a collider that holds the origin is not hit.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
        {
            hit = default;
            Vector3 d = direction.normalized;
            float best = maxDistance;
            foreach (Collider c in Colliders())
            {
                Vector3 oc = origin - c.transform.position;
                float r = c.radius, b = Vector3.Dot(oc, d), q = oc.sqrMagnitude - r * r;
                if (q <= 0) continue;
                float disc = b * b - q;
                if (disc < 0) continue;
                float t = -b - (float)Math.Sqrt(disc);
                if (t < 0 || t > best) continue;
                best = t;
                hit = new RaycastHit { collider = c, distance = t, point = origin + d * t };
            }
            return hit.collider != null;
        }

        internal static void Step()
        {
            foreach (Rigidbody rb in Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Rigidbody>()).ToList())
                rb.Integrate(Time.deltaTime);
            var all = Colliders();
            var now = new HashSet<(Collider, Collider)>();
            bool[] body = all.Select(c => c.GetComponent<Rigidbody>() != null).ToArray();
            for (int i = 0; i < all.Count; i++)
            {
                Collider a = all[i];
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider b = all[j];
                    if (!body[i] && !body[j]) continue;
                    if (ignored.Contains((a, b)) || Related(a.transform, b.transform)) continue;
                    float r = a.radius + b.radius;
                    if ((a.transform.position - b.transform.position).sqrMagnitude < r * r) now.Add((a, b));
                }
            }
            // A pair that stops touching gets no message, whereas Unity sends OnCollisionExit.
            var before = contacts;
            contacts = now;
            foreach (var (a, b) in now)
            {
                string message = before.Contains((a, b)) ? "OnCollisionStay" : "OnCollisionEnter";
                Engine.SendToObject(a.gameObject, message, new Collision { collider = b });
                Engine.SendToObject(b.gameObject, message, new Collision { collider = a });
            }
        }

        static bool Related(Transform a, Transform b)
        {
            for (Transform t = a.parentTransform; t != null; t = t.parentTransform) if (t == b) return true;
            for (Transform t = b.parentTransform; t != null; t = t.parentTransform) if (t == a) return true;
            return false;
        }
    }
}
