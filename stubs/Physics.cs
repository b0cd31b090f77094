// Stand-in for UnityEngine's physics and camera, kept plain: colliders are axis-aligned boxes,
// triggers are found after each fixed step, rigidbodies move by their velocity, and the camera
// projects with a perspective.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public abstract class Collider : Component
    {
        public bool isTrigger;
        internal abstract Vector3 Center { get; }
        internal abstract Vector3 Extents { get; }
        internal (Vector3 lo, Vector3 hi) Box => (Center - Extents, Center + Extents);
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        public Vector3 center;
        internal override Vector3 Center => transform.position + center;
        /// <summary>
        /// The box ignores the object's rotation and scale, unlike Unity, where a box collider
        /// turns and scales with its transform.
        /// </summary>
        internal override Vector3 Extents => size / 2;
    }

    /// <summary>Its box is height tall and two radii wide; Move moves without blocking.</summary>
    public class CharacterController : Collider
    {
        public float height = 2;
        public float radius = 0.5f;
        public Vector3 center;
        internal override Vector3 Center => transform.position + center;
        internal override Vector3 Extents => new Vector3(radius, height / 2, radius);
        public void Move(Vector3 motion) => transform.position += motion;
    }

    /// <summary>Only a parameter type here: Move never blocks, so no hit is reported.</summary>
    public class ControllerColliderHit { }

    public class Rigidbody : Component
    {
        public float mass = 1;
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public void AddForce(float x, float y, float z) => velocity += new Vector3(x, y, z) / mass * 0.02f;
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
        public Transform transform => collider == null ? null : collider.transform;
    }

    public static class Physics
    {
        internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        /// <summary>Moves rigidbodies, then sends trigger messages for pairs that start or stop overlapping.</summary>
        internal static void Step()
        {
            // Velocity alone moves a rigidbody here: gravity and angularVelocity are never
            // applied, unlike Unity.
            foreach (var r in Engine.Live<Rigidbody>())
                r.transform.position += r.velocity * Time.deltaTime;
            var boxes = Engine.Live<Collider>().Select(c => (c, c.Box)).Select(p => (p.c, p.Box.lo, p.Box.hi)).OrderBy(b => b.lo.x).ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count && boxes[j].lo.x < boxes[i].hi.x; j++)
                {
                    var (a, b) = (boxes[i], boxes[j]);
                    // A pair counts whenever either collider is a trigger, without Unity's need
                    // for a rigidbody on one of them, and OnTriggerStay is never sent.
                    if ((a.c.isTrigger || b.c.isTrigger) && a.lo.y < b.hi.y && b.lo.y < a.hi.y && a.lo.z < b.hi.z && b.lo.z < a.hi.z)
                        now.Add(a.c.id < b.c.id ? (a.c, b.c) : (b.c, a.c));
                }
            foreach (var p in now.Where(p => !touching.Contains(p)).ToList())
                Send(p, "OnTriggerEnter");
            foreach (var p in touching.Where(p => !now.Contains(p)).ToList())
                Send(p, "OnTriggerExit");
            touching = now;
        }

        static void Send((Collider a, Collider b) p, string message)
        {
            Engine.Broadcast(p.a.gameObject, message, p.b);
            Engine.Broadcast(p.b.gameObject, message, p.a);
        }

        public static bool Raycast(Ray ray, out RaycastHit hit, float distance) => Raycast(ray.origin, ray.direction, out hit, distance);

        /// <summary>The nearest box hit within the distance, leaving out boxes that hold the origin.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance)
        {
            hit = default(RaycastHit);
            Vector3 d = direction.normalized;
            float best = distance + 1e-6f;
            foreach (var c in Engine.Live<Collider>())
            {
                var (lo, hi) = c.Box;
                float near = 0, far = float.MaxValue;
                bool inside = true;
                for (int k = 0; k < 3; k++)
                {
                    inside &= origin[k] > lo[k] && origin[k] < hi[k];
                    if (MathF.Abs(d[k]) < 1e-7f)
                    {
                        if (origin[k] < lo[k] || origin[k] > hi[k]) far = -1;
                        continue;
                    }
                    float t1 = (lo[k] - origin[k]) / d[k], t2 = (hi[k] - origin[k]) / d[k];
                    near = MathF.Max(near, MathF.Min(t1, t2));
                    far = MathF.Min(far, MathF.Max(t1, t2));
                }
                if (inside || near > far || near >= best) continue;
                best = near;
                hit = new RaycastHit { collider = c, distance = near };
            }
            return hit.collider != null;
        }
    }

    public class Camera : Component
    {
        public float fieldOfView = 60;
        public float orthographicSize = 5;

        /// <summary>The camera of the first active object tagged MainCamera.</summary>
        public static Camera main => (Camera)GameObject.FindWithTag("MainCamera")?.GetComponent(typeof(Camera));

        float Tan => MathF.Tan(fieldOfView * MathF.PI / 360);
        float Aspect => (float)Screen.width / Screen.height;

        public Ray ScreenPointToRay(Vector3 p)
        {
            var local = new Vector3((p.x / Screen.width * 2 - 1) * Tan * Aspect, (p.y / Screen.height * 2 - 1) * Tan, 1);
            return new Ray(transform.position, transform.rotation * local);
        }

        /// <summary>Screen pixels from the bottom left; z is the depth in front of the camera.</summary>
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            return new Vector3((l.x / l.z / (Tan * Aspect) + 1) / 2 * Screen.width, (l.y / l.z / Tan + 1) / 2 * Screen.height, l.z);
        }
    }
}
