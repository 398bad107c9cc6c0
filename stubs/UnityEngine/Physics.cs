// Stand-in for the Unity engine, not the engine: physics over the sphere colliders of active
// objects. Bodies move by their velocity and gravity and do not push each other; contacts only
// send the trigger and collision messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// In this stub a trigger pair gets OnTriggerEnter even when neither sphere has a Rigidbody,
    /// while Unity sends trigger messages only when one of the two objects has one.
    /// </summary>
    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }

    public class Collision { }

    public enum ForceMode { Force, Impulse }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1;
        public bool useGravity = true;

        /// <summary>
        /// Force acts over one fixed step; Impulse changes the velocity at once.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            // Force mode changes the velocity at once here, while Unity applies a Force at the
            // next physics step, so velocity read straight after the call is still the old one
            // there.
            velocity += force / mass * (mode == ForceMode.Impulse ? 1 : Time.fixedDeltaTime);
        }

        public void AddRelativeForce(Vector3 force, ForceMode mode = ForceMode.Force) => AddForce(transform.rotation * force, mode);
        public void MoveRotation(Quaternion rotation) => transform.rotation = rotation;
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
        /// <summary>
        /// This is always the collider's own transform, while Unity gives the transform of the
        /// attached Rigidbody when there is one.
        /// </summary>
        public Transform transform => collider.transform;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        static HashSet<(SphereCollider, SphereCollider)> touching = new HashSet<(SphereCollider, SphereCollider)>();

        /// <summary>
        /// One fixed step: moves the bodies, then reports the pairs of spheres that started or
        /// stopped overlapping.
        /// </summary>
        internal static void Step()
        {
            foreach (Rigidbody body in Host.Active<Rigidbody>())
            {
                if (body.useGravity)
                    body.velocity += gravity * Time.fixedDeltaTime;
                body.transform.position += body.velocity * Time.fixedDeltaTime;
            }
            List<SphereCollider> spheres = Host.Active<SphereCollider>();
            var overlapping = new List<(SphereCollider, SphereCollider)>();
            for (int i = 0; i < spheres.Count; i++)
            {
                for (int j = i + 1; j < spheres.Count; j++)
                {
                    if (Vector3.Distance(spheres[i].transform.position, spheres[j].transform.position) < spheres[i].radius + spheres[j].radius)
                        overlapping.Add((spheres[i], spheres[j]));
                }
            }
            var previous = touching;
            touching = new HashSet<(SphereCollider, SphereCollider)>(overlapping);
            foreach (var (a, b) in overlapping.Where(pair => !previous.Contains(pair)))
            {
                if (a.isTrigger || b.isTrigger)
                    Both(a, b, "OnTriggerEnter", b, a);
                else if (HasBody(a.transform) || HasBody(b.transform))
                    Both(a, b, "OnCollisionEnter", new Collision(), new Collision());
            }
            foreach (var (a, b) in previous.Where(pair => !touching.Contains(pair)))
            {
                if ((a.isTrigger || b.isTrigger) && Host.Live(a) && Host.Live(b))
                    Both(a, b, "OnTriggerExit", b, a);
            }
        }

        static void Both(Collider a, Collider b, string message, object toA, object toB)
        {
            Host.Send(a.gameObject, message, toA);
            Host.Send(b.gameObject, message, toB);
        }

        static bool HasBody(Transform t) => t && (t.GetComponent<Rigidbody>() || HasBody(t.parent));

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            return SphereCast(origin, 0, direction, out hitInfo, float.PositiveInfinity);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Raycast(ray, out hitInfo, float.PositiveInfinity);

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            return SphereCast(ray.origin, 0, ray.direction, out hitInfo, maxDistance);
        }

        /// <summary>
        /// The nearest solid collider along the way, passing over one that holds the origin.
        /// </summary>
        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            Vector3 way = direction.normalized;
            // Trigger colliders are always skipped here, while Unity's casts hit triggers by
            // default.
            foreach (SphereCollider sphere in Host.Active<SphereCollider>().Where(c => !c.isTrigger))
            {
                Vector3 offset = origin - sphere.transform.position;
                float reach = sphere.radius + radius;
                float along = Vector3.Dot(offset, way);
                float inside = offset.sqrMagnitude - reach * reach;
                float distance = -along - (float)Math.Sqrt(along * along - inside);
                if (inside <= 0 || !(distance >= 0 && distance <= maxDistance))
                    continue;
                maxDistance = distance;
                hitInfo = new RaycastHit { point = origin + way * distance, distance = distance, collider = sphere };
            }
            return hitInfo.collider;
        }
    }
}
