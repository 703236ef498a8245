// Stand-in for Unity's physics, not Unity's code: no gravity and no collision response.
// Rigidbodies move by their velocity and drag, colliders are axis-aligned boxes, rays find the
// nearest box, and triggers send OnTriggerEnter and OnTriggerExit.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode
    {
        Force,
        Acceleration,
        Impulse,
        VelocityChange
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float drag;
        public float mass = 1;

        /// <summary>
        /// This stub changes velocity at once and scales Force and Acceleration by Time.deltaTime.
        /// Unity applies added forces during its next physics step, over the fixed time step.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            float scale = mode == ForceMode.Force || mode == ForceMode.Acceleration ? Time.deltaTime : 1;
            velocity += force * (mode == ForceMode.Force || mode == ForceMode.Impulse ? scale / mass : scale);
        }
    }

    /// <summary>An axis-aligned box of size around the transform's position plus center.</summary>
    public class Collider : Component
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        public bool isTrigger;
        public bool enabled = true;

        internal Vector3 Min
        {
            get { return transform.position + center - size / 2; }
        }

        internal Vector3 Max
        {
            get { return transform.position + center + size / 2; }
        }
    }

    public class WheelCollider : Collider
    {
        /// <summary>
        /// This stub returns the collider's own transform pose, while Unity's gives the wheel's
        /// pose after suspension travel, steering and spin.
        /// </summary>
        public void GetWorldPose(out Vector3 pos, out Quaternion quat)
        {
            pos = transform.position;
            quat = transform.rotation;
        }
    }

    public class Collision
    {
        public Collider collider;
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }

        public Vector3 GetPoint(float distance)
        {
            return origin + direction * distance;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
    }

    public static class Physics
    {
        internal static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        static List<Collider> Colliders()
        {
            return Object.FindObjectsOfType<Collider>().Where(c => c.enabled).ToList();
        }

        /// <summary>The nearest box along the ray within maxDistance; a ray starting inside a box skips it.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit { distance = Mathf.Infinity };
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z };
            float[] d = { ray.direction.x, ray.direction.y, ray.direction.z };
            foreach (Collider c in Colliders())
            {
                float[] min = { c.Min.x, c.Min.y, c.Min.z };
                float[] max = { c.Max.x, c.Max.y, c.Max.z };
                float near = float.NegativeInfinity;
                float far = float.PositiveInfinity;
                for (int i = 0; i < 3; i++)
                {
                    if (d[i] == 0)
                    {
                        if (o[i] < min[i] || o[i] > max[i])
                        {
                            far = -1;
                        }
                        continue;
                    }
                    float t1 = (min[i] - o[i]) / d[i];
                    float t2 = (max[i] - o[i]) / d[i];
                    near = System.Math.Max(near, System.Math.Min(t1, t2));
                    far = System.Math.Min(far, System.Math.Max(t1, t2));
                }
                if (near > 0 && near <= far && near <= maxDistance && near < hitInfo.distance)
                {
                    hitInfo = new RaycastHit { point = ray.GetPoint(near), distance = near, collider = c };
                }
            }
            return hitInfo.collider != null;
        }

        internal static void Step(float dt)
        {
            foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>())
            {
                body.velocity *= Mathf.Clamp01(1 - body.drag * dt);
                body.transform.position += body.velocity * dt;
            }
            List<Collider> colliders = Colliders();
            touching.RemoveWhere(p => !colliders.Contains(p.Item1) || !colliders.Contains(p.Item2));
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i];
                    Collider b = colliders[j];
                    // Here any pair with a trigger gets messages. Unity sends trigger messages
                    // only when one of the two colliders has a Rigidbody.
                    if (!a.isTrigger && !b.isTrigger)
                    {
                        continue;
                    }
                    bool overlap = a.Min.x <= b.Max.x && b.Min.x <= a.Max.x && a.Min.y <= b.Max.y
                        && b.Min.y <= a.Max.y && a.Min.z <= b.Max.z && b.Min.z <= a.Max.z;
                    if (overlap ? touching.Add((a, b)) : touching.Remove((a, b)))
                    {
                        string message = overlap ? "OnTriggerEnter" : "OnTriggerExit";
                        Tell(a.gameObject, message, b);
                        Tell(b.gameObject, message, a);
                    }
                }
            }
        }

        static void Tell(GameObject target, string message, Collider other)
        {
            foreach (MonoBehaviour b in target.components.OfType<MonoBehaviour>().ToList())
            {
                Host.Send(b, message, other);
            }
        }
    }
}
