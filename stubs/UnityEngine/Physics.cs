// Stand-in for the engine's physics: box and capsule colliders as axis-aligned boxes, the
// character controller, rigidbodies that fall under gravity onto building-layer colliders and
// slide to rest there by ground friction, queries (CheckCapsule, OverlapSphere, Raycast) over the
// live colliders and layer masks, and OnTriggerEnter when a collider first overlaps a trigger
// collider.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public abstract class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        public abstract Bounds bounds { get; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        public override Bounds bounds => new Bounds(transform.position + center, size);
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center = new Vector3(0f, 1f, 0f);
        public float radius = 0.5f;
        public float height = 2f;

        public override Bounds bounds => new Bounds(transform.position + center, new Vector3(radius * 2f, height, radius * 2f));
    }

    public sealed class CharacterController : CapsuleCollider
    {
    }

    public struct RaycastHit
    {
    }

    public sealed class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
        public float mass = 1f;

        public void AddForce(Vector3 force)
        {
            if (!isKinematic)
            {
                velocity += force / mass * Time.fixedDeltaTime;
            }
        }

        /// <summary>
        /// Pushes away from the centre, weaker with distance, nothing beyond the radius.
        /// </summary>
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
        {
            Vector3 away = transform.position - explosionPosition;
            float falloff = 1f - away.magnitude / explosionRadius;
            if (falloff > 0f)
            {
                AddForce(away.normalized * explosionForce * falloff);
            }
        }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

        /// <summary>The building layer: what rigidbodies land on. Set by the host.</summary>
        public static int GroundLayer;

        internal static readonly HashSet<(Collider, Collider)> s_Touching = new HashSet<(Collider, Collider)>();

        private static Collider[] LiveColliders(int layerMask)
        {
            return Object.FindObjectsOfType<Collider>()
                .Where(c => c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0).ToArray();
        }

        public static bool CheckCapsule(Vector3 start, Vector3 end, float radius, int layerMask)
        {
            var capsule = new Vector3(radius, radius, radius);
            Vector3 min = Vector3.Min(start, end) - capsule;
            Vector3 max = Vector3.Max(start, end) + capsule;
            var box = new Bounds((min + max) * 0.5f, max - min);
            return LiveColliders(layerMask).Any(c => c.bounds.Intersects(box));
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
        {
            return LiveColliders(layerMask)
                .Where(c => Vector3.Distance(c.bounds.ClosestPoint(position), position) <= radius).ToArray();
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
        {
            direction = direction.normalized;
            return LiveColliders(layerMask).Any(c => RayHits(c.bounds, origin, direction, maxDistance));
        }

        private static bool RayHits(Bounds box, Vector3 origin, Vector3 direction, float maxDistance)
        {
            float near = 0f, far = maxDistance;
            float[] o = { origin.x, origin.y, origin.z }, d = { direction.x, direction.y, direction.z };
            float[] lo = { box.min.x, box.min.y, box.min.z }, hi = { box.max.x, box.max.y, box.max.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-6f)
                {
                    if (o[i] < lo[i] || o[i] > hi[i])
                    {
                        return false;
                    }

                    continue;
                }

                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }

            return near <= far;
        }

        /// <summary>
        /// One physics step: rigidbodies move and land, then trigger contacts are reported.
        /// </summary>
        internal static void Simulate(float deltaTime)
        {
            Collider[] grounds = LiveColliders(1 << GroundLayer).Where(c => !c.isTrigger).ToArray();
            foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>().Where(b => !b.isKinematic))
            {
                body.velocity += gravity * deltaTime;
                body.transform.position += body.velocity * deltaTime;
                Collider own = body.GetComponent<Collider>();
                foreach (Collider ground in grounds.Where(g => own != null && own.enabled && own.bounds.Intersects(g.bounds)))
                {
                    if (body.velocity.y <= 0f)
                    {
                        body.transform.position += Vector3.up * (ground.bounds.max.y - own.bounds.min.y);
                        // Ground friction (the engine's default 0.6) brings the sliding body to rest.
                        body.velocity = Vector3.MoveTowards(new Vector3(body.velocity.x, 0f, body.velocity.z), Vector3.zero, 0.6f * -gravity.y * deltaTime);
                    }
                }
            }

            Collider[] colliders = LiveColliders(~0);
            var touching = new HashSet<(Collider, Collider)>();
            foreach (Collider a in colliders)
            {
                foreach (Collider b in colliders.Where(b => b != a && (a.isTrigger || b.isTrigger) && b.gameObject != a.gameObject))
                {
                    if (a.bounds.Intersects(b.bounds))
                    {
                        touching.Add((a, b));
                        if (!s_Touching.Contains((a, b)))
                        {
                            foreach (MonoBehaviour behaviour in a.gameObject.GetComponents<MonoBehaviour>())
                            {
                                behaviour.SendMessage("OnTriggerEnter", b);
                            }
                        }
                    }
                }
            }

            s_Touching.Clear();
            s_Touching.UnionWith(touching);
        }
    }
}
