// Stand-in for the engine's physics and movement: sphere and box colliders, ray and line casts,
// Rigidbody with gravity and a first-contact OnCollisionEnter, CharacterController and NavMeshAgent.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask m) => m.value;
        public static implicit operator LayerMask(int v) => new LayerMask { value = v };
    }

    public abstract class Collider : Component
    {
        public Vector3 center;
        public abstract bool Contains(Vector3 point);
        /// <summary>Distance along the ray to where it enters this collider, or -1.</summary>
        public abstract float Enter(Ray ray);
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        Vector3 Center => transform.position + center;
        /// <summary>
        /// Radius and center are used as set, not scaled by the object's scale as in Unity.
        /// </summary>
        public override bool Contains(Vector3 p) => Vector3.Distance(p, Center) <= radius;
        public override float Enter(Ray ray)
        {
            Vector3 oc = ray.origin - Center;
            float b = Vector3.Dot(oc, ray.direction), c = Vector3.Dot(oc, oc) - radius * radius, d = b * b - c;
            if (d < 0) return -1;
            float t = -b - (float)Math.Sqrt(d);
            return t >= 0 ? t : -1;
        }
    }

    /// <summary>An axis-aligned box around its object's position.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);
        /// <summary>
        /// Size is neither scaled nor rotated with the object, unlike Unity's box collider.
        /// </summary>
        Vector3 Min => transform.position + center - size / 2;
        Vector3 Max => transform.position + center + size / 2;
        public override bool Contains(Vector3 p) { Vector3 a = Min, b = Max; return p.x >= a.x && p.x <= b.x && p.y >= a.y && p.y <= b.y && p.z >= a.z && p.z <= b.z; }
        public override float Enter(Ray ray)
        {
            float tmin = 0, tmax = float.MaxValue;
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
            Vector3 a = Min, b = Max;
            float[] lo = { a.x, a.y, a.z }, hi = { b.x, b.y, b.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-9) { if (o[i] < lo[i] || o[i] > hi[i]) return -1; continue; }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                tmin = Math.Max(tmin, Math.Min(t1, t2)); tmax = Math.Min(tmax, Math.Max(t1, t2));
                if (tmin > tmax) return -1;
            }
            return tmin;
        }
    }

    public static class Physics
    {
        internal static IEnumerable<Collider> Colliders() => Engine.Live().SelectMany(g => g.components.OfType<Collider>()).Where(c => c);

        public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask)
        {
            hit = default;
            float best = distance;
            foreach (var c in Colliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0 || c.Contains(ray.origin)) continue;
                float t = c.Enter(ray);
                if (t >= 0 && t <= best) { best = t; hit = new RaycastHit { collider = c, distance = t, point = ray.origin + ray.direction * t }; }
            }
            return hit.collider;
        }

        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hit) =>
            Raycast(new Ray(start, end - start), out hit, Vector3.Distance(start, end), -1);
    }

    /// <summary>
    /// Empty, with no contacts or relative velocity as Unity's Collision carries.
    /// </summary>
    public class Collision { }

    public class Rigidbody : Component
    {
        public float mass = 1;
        public Vector3 velocity;
        bool touched;
        HashSet<Collider> startedInside;

        /// <summary>A force over one 0.02 s physics step: a velocity change of force / mass * 0.02.</summary>
        public void AddForce(Vector3 force) => velocity += force / mass * 0.02f;

        internal override void Step()
        {
            var own = new HashSet<GameObject>(Engine.Tree(gameObject));
            startedInside ??= Physics.Colliders().Where(c => c.Contains(transform.position)).ToHashSet();
            // After the first contact the body is frozen for good, where Unity keeps simulating
            // it; the ground is the plane y = 0.
            if (touched) return;
            velocity += new Vector3(0, -9.81f, 0) * Time.deltaTime;
            Vector3 p = transform.position + velocity * Time.deltaTime;
            bool ground = p.y <= 0;
            if (ground) p.y = 0;
            transform.position = p;
            bool hitCollider = Physics.Colliders().Any(c => !own.Contains(c.gameObject) && !startedInside.Contains(c) && c.Contains(p));
            if (ground || hitCollider)
            {
                touched = true;
                velocity = Vector3.zero;
                gameObject.SendMessage("OnCollisionEnter", new Collision(), SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    public class CharacterController : Component
    {
        public bool isGrounded => transform.position.y <= 0.001f;
        public void Move(Vector3 motion)
        {
            // Move ignores all colliders and only keeps y at or above 0, while Unity's controller
            // collides with the scene.
            Vector3 p = transform.position + motion;
            if (p.y < 0) p.y = 0;
            transform.position = p;
        }
    }

    /// <summary>Walks straight at its speed toward the destination; Stop halts it until the next SetDestination.</summary>
    public class NavMeshAgent : Component
    {
        public float speed = 3.5f;
        public Vector3 destination { get; private set; }
        bool moving;
        public void SetDestination(Vector3 target) { destination = target; moving = true; }
        public void Stop() => moving = false;
        internal override void Step()
        {
            if (!moving) return;
            Vector3 to = destination - transform.position;
            float step = speed * Time.deltaTime;
            transform.position = to.magnitude <= step ? destination : transform.position + to.normalized * step;
        }
    }
}
