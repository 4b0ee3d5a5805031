// Stand-in for the engine's physics: axis-aligned box colliders for rays, sphere overlaps and
// trigger messages; rigidbodies and wheel colliders hold their data only (nothing is simulated).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Bounds
    {
        public Vector3 center;
        public Vector3 size;

        public Bounds(Vector3 center, Vector3 size)
        {
            this.center = center;
            this.size = size;
        }

        public Vector3 extents
        {
            get { return size * 0.5f; }
        }

        public Vector3 min
        {
            get { return center - extents; }
        }

        public Vector3 max
        {
            get { return center + extents; }
        }

        public bool Intersects(Bounds other)
        {
            Vector3 aMin = min, aMax = max, bMin = other.min, bMax = other.max;
            return aMin.x <= bMax.x && aMax.x >= bMin.x
                && aMin.y <= bMax.y && aMax.y >= bMin.y
                && aMin.z <= bMax.z && aMax.z >= bMin.z;
        }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;

        public bool isTrigger { get; set; }

        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; !(t is null); t = t.parentTransform)
                {
                    Rigidbody body = t.gameObject.GetComponent<Rigidbody>();
                    if (!(body is null))
                    {
                        return body;
                    }
                }
                return null;
            }
        }

        public virtual Bounds bounds
        {
            get { return new Bounds(transform.position, Vector3.zero); }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; } = Vector3.zero;

        public Vector3 size { get; set; } = Vector3.one;

        public override Bounds bounds
        {
            get
            {
                Vector3 scaled = Vector3.Scale(size, transform.lossyScale);
                // Rotation is ignored here: the box is the collider size scaled by lossyScale
                // around its transformed center. Unity's bounds is instead the world-aligned box
                // that encloses the rotated collider.
                return new Bounds(transform.TransformPoint(center), new Vector3(Math.Abs(scaled.x), Math.Abs(scaled.y), Math.Abs(scaled.z)));
            }
        }
    }

    public class WheelCollider : Collider
    {
        /// <summary>
        /// This is read-only here and never changes, unlike Unity, where a WheelCollider's radius
        /// can be set.
        /// </summary>
        public float radius { get; } = 0.5f;

        /// <summary>
        /// This is always 0 here because no wheel is simulated, while Unity reports the wheel's
        /// simulated rotation speed.
        /// </summary>
        public float rpm { get; }
    }

    [Flags]
    public enum RigidbodyConstraints
    {
        FreezePositionY = 4,
        FreezeRotation = 112
    }

    public class Rigidbody : Component
    {
        public bool useGravity { get; set; } = true;

        public bool isKinematic { get; set; }

        public RigidbodyConstraints constraints { get; set; }

        /// <summary>
        /// This is read-only and always zero here, while in Unity velocity can be set and changes
        /// as the body is simulated.
        /// </summary>
        public Vector3 velocity { get; }

        public float mass { get; set; } = 1f;
    }

    public struct RaycastHit
    {
        public Vector3 point { get; internal set; }

        public float distance { get; internal set; }
    }

    public static class Physics
    {
        static Dictionary<(int, int), (Collider a, Collider b)> touching = new Dictionary<(int, int), (Collider, Collider)>();

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            Vector3 dir = direction.normalized;
            bool found = false;
            // Only box colliders are tested here, by Raycast and OverlapSphere alike, whereas
            // Unity's queries hit every collider type.
            foreach (BoxCollider box in live().Where(c => inMask(c, layerMask)))
            {
                if (hit(box.bounds, origin, dir, out float distance) && distance <= maxDistance && (!found || distance < hitInfo.distance))
                {
                    found = true;
                    hitInfo = new RaycastHit { point = origin + dir * distance, distance = distance };
                }
            }
            return found;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
        {
            return live().Where(c => inMask(c, layerMask) && touchesSphere(c.bounds, position, radius)).ToArray();
        }

        static IEnumerable<BoxCollider> live()
        {
            return Engine.components.OfType<BoxCollider>().Where(c => !c.destroyed && c.enabled && c.gameObject.activeInHierarchy);
        }

        static bool inMask(Collider c, int layerMask)
        {
            return ((1 << c.gameObject.layer) & layerMask) != 0;
        }

        static bool touchesSphere(Bounds b, Vector3 p, float radius)
        {
            Vector3 min = b.min, max = b.max;
            float dx = p.x - Math.Clamp(p.x, min.x, max.x);
            float dy = p.y - Math.Clamp(p.y, min.y, max.y);
            float dz = p.z - Math.Clamp(p.z, min.z, max.z);
            return dx * dx + dy * dy + dz * dz <= radius * radius;
        }

        // Distance along the ray to where it enters the box; a ray starting inside the box misses it.
        static bool hit(Bounds b, Vector3 origin, Vector3 dir, out float distance)
        {
            distance = 0f;
            Vector3 min = b.min, max = b.max;
            float[] o = { origin.x, origin.y, origin.z }, d = { dir.x, dir.y, dir.z };
            float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
            if (o[0] >= lo[0] && o[0] <= hi[0] && o[1] >= lo[1] && o[1] <= hi[1] && o[2] >= lo[2] && o[2] <= hi[2])
            {
                return false;
            }
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                if (d[i] == 0f)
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
            if (far < near || near < 0f)
            {
                return false;
            }
            distance = near;
            return true;
        }

        // Once a frame: OnTriggerEnter/OnTriggerExit for pairs that start/stop overlapping.
        internal static void checkTriggers()
        {
            // OnTriggerStay is never sent here, unlike Unity, which sends it on each physics step
            // while a pair keeps overlapping.
            List<BoxCollider> colliders = live().ToList();
            List<Rigidbody> bodies = colliders.Select(c => c.attachedRigidbody).ToList();
            List<Bounds> boxes = colliders.Select(c => c.bounds).ToList();
            var now = new Dictionary<(int, int), (Collider a, Collider b)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    if (!colliders[i].isTrigger && !colliders[j].isTrigger)
                    {
                        continue;
                    }
                    if ((bodies[i] is null && bodies[j] is null) || ReferenceEquals(bodies[i], bodies[j]) || !boxes[i].Intersects(boxes[j]))
                    {
                        continue;
                    }
                    now[(colliders[i].id, colliders[j].id)] = (colliders[i], colliders[j]);
                }
            }
            var stillLive = new HashSet<Collider>(colliders, ReferenceEqualityComparer.Instance);
            List<(Collider a, Collider b)> exits = touching.Where(p => !now.ContainsKey(p.Key) && stillLive.Contains(p.Value.a) && stillLive.Contains(p.Value.b)).Select(p => p.Value).ToList();
            List<(Collider a, Collider b)> enters = now.Where(p => !touching.ContainsKey(p.Key)).Select(p => p.Value).ToList();
            touching = now;
            foreach (var (a, b) in exits)
            {
                tell(a, "OnTriggerExit", b);
                tell(b, "OnTriggerExit", a);
            }
            foreach (var (a, b) in enters)
            {
                tell(a, "OnTriggerEnter", b);
                tell(b, "OnTriggerEnter", a);
            }
        }

        // As the engine sends it: to a trigger collider's object and its Rigidbody's, and to the
        // Rigidbody (or, with none, the object) of a collider that is not a trigger; once a behaviour.
        static void tell(Collider self, string message, Collider other)
        {
            Rigidbody body = self.attachedRigidbody;
            List<GameObject> targets = new List<GameObject>();
            if (self.isTrigger || body is null)
            {
                targets.Add(self.gameObject);
            }
            if (!(body is null) && !targets.Contains(body.gameObject))
            {
                targets.Add(body.gameObject);
            }
            foreach (MonoBehaviour b in targets.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList())
            {
                if (!b.destroyed)
                {
                    Engine.send(b, message, other);
                }
            }
        }

        internal static void clearTriggers()
        {
            touching.Clear();
        }
    }
}
