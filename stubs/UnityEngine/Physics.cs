// Stand-in for Unity's physics, plain: SphereCollider and BoxCollider bounds in world space;
// overlapping colliders where one is a trigger send OnTriggerEnter/Stay/Exit to both objects,
// as in Unity only when one of them has a Rigidbody and they do not share it;
// Raycast, RaycastAll, SphereCast and OverlapSphere hit those shapes (layers honoured); a
// Rigidbody keeps its velocity and moves by it unless kinematic.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum QueryTriggerInteraction { UseGlobal = 0, Ignore = 1, Collide = 2 }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezePosition = 14,
        FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezeRotation = 112, FreezeAll = 126
    }

    [Serializable]
    public partial struct LayerMask
    {
        int mask;
        public int value { get => mask; set => mask = value; }
        public static implicit operator int(LayerMask m) => m.mask;
        public static implicit operator LayerMask(int i) => new LayerMask { mask = i };

        static readonly string[] builtIn = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
        static readonly List<string> names = new List<string>(builtIn);

        /// <summary>Built-in layers keep Unity's numbers; any other name gets the next free layer.</summary>
        public static int NameToLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName)) return -1;
            int index = names.IndexOf(layerName);
            if (index >= 0) return index;
            // Unity returns -1 for a name not set up in the project; here the list is padded to
            // eight entries so a new name gets layer 8 or above, and -1 once all 32 are taken.
            if (names.Count < 8) while (names.Count < 8) names.Add(string.Empty);
            if (names.Count >= 32) return -1;
            names.Add(layerName);
            return names.Count - 1;
        }

        public static int GetMask(params string[] layerNames)
        {
            int m = 0;
            foreach (string n in layerNames)
            {
                int layer = NameToLayer(n);
                if (layer >= 0) m |= 1 << layer;
            }
            return m;
        }
    }

    [Serializable]
    public partial struct Bounds
    {
        public Vector3 center;
        public Vector3 extents;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }
        public Vector3 size { get => extents * 2f; set => extents = value * 0.5f; }
        public Vector3 min => center - extents;
        public Vector3 max => center + extents;
        public bool Contains(Vector3 p) => p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y && p.z >= min.z && p.z <= max.z;
        public bool Intersects(Bounds b) => min.x <= b.max.x && max.x >= b.min.x && min.y <= b.max.y && max.y >= b.min.y && min.z <= b.max.z && max.z >= b.min.z;
        public void Encapsulate(Vector3 p)
        {
            Vector3 lo = Vector3.Min(min, p), hi = Vector3.Max(max, p);
            center = (lo + hi) * 0.5f;
            extents = (hi - lo) * 0.5f;
        }
        public void Encapsulate(Bounds b) { Encapsulate(b.min); Encapsulate(b.max); }
        public Vector3 ClosestPoint(Vector3 p) => Vector3.Max(min, Vector3.Min(max, p));
        public override string ToString() => "Center: " + center + ", Extents: " + extents;
    }

    public partial struct Ray
    {
        public Vector3 origin { get; set; }
        Vector3 dir;
        public Vector3 direction { get => dir; set => dir = value.normalized; }
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; dir = direction.normalized; }
        public Vector3 GetPoint(float distance) => origin + dir * distance;
    }

    public partial struct Plane
    {
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Plane(Vector3 inNormal, Vector3 inPoint) { normal = inNormal.normalized; distance = -Vector3.Dot(normal, inPoint); }
        public Plane(Vector3 inNormal, float d) { normal = inNormal.normalized; distance = d; }

        public bool Raycast(Ray ray, out float enter)
        {
            float vdot = Vector3.Dot(ray.direction, normal);
            float ndot = -Vector3.Dot(ray.origin, normal) - distance;
            if (Mathf.Approximately(vdot, 0f)) { enter = 0f; return false; }
            enter = ndot / vdot;
            return enter > 0f;
        }

        public void SetNormalAndPosition(Vector3 inNormal, Vector3 inPoint)
        {
            normal = inNormal.normalized;
            distance = -Vector3.Dot(normal, inPoint);
        }

    }

    public partial struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
        public float distance { get; internal set; }
        public Transform transform => collider?.transform;
        public Rigidbody rigidbody => collider?.attachedRigidbody;
    }

    public abstract partial class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        public Material material { get; set; }
        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();
        public abstract Bounds bounds { get; }
        internal bool Live => enabled && !destroyed && gameObject != null && gameObject.activeInHierarchy;
        internal abstract bool Overlaps(Collider other);
        internal abstract bool Contains(Vector3 p);
        internal abstract bool RayHit(Ray ray, float maxDistance, out float distance);
        /// <summary>
        /// Uses the bounds box for every shape, so for a sphere or a rotated box the point can lie
        /// outside the collider, unlike Unity, which returns a point on the collider itself.
        /// </summary>
        public Vector3 ClosestPoint(Vector3 position) => bounds.ClosestPoint(position);
    }

    public partial class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        /// <summary>Axis-aligned in world space: the box's corners after the transform, enclosed.</summary>
        public override Bounds bounds
        {
            get
            {
                Vector3 half = size * 0.5f;
                var b = new Bounds(transform.TransformPoint(center), Vector3.zero);
                for (int i = 0; i < 8; i++)
                    b.Encapsulate(transform.TransformPoint(center + new Vector3((i & 1) == 0 ? -half.x : half.x, (i & 2) == 0 ? -half.y : half.y, (i & 4) == 0 ? -half.z : half.z)));
                return b;
            }
        }

        /// <summary>
        /// A rotated box overlaps and is hit as its larger axis-aligned bounds, unlike Unity, which
        /// tests the oriented box.
        /// </summary>
        internal override bool Overlaps(Collider other)
        {
            if (other is SphereCollider s) return s.Overlaps(this);
            return bounds.Intersects(other.bounds);
        }

        internal override bool Contains(Vector3 p) => bounds.Contains(p);

        internal override bool RayHit(Ray ray, float maxDistance, out float distance) => Physics.RayBounds(ray, bounds, maxDistance, out distance);
    }

    public partial class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;

        float WorldRadius
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
            }
        }

        Vector3 WorldCenter => transform.TransformPoint(center);

        public override Bounds bounds => new Bounds(WorldCenter, Vector3.one * WorldRadius * 2f);

        internal override bool Overlaps(Collider other)
        {
            if (other is SphereCollider s)
                return Vector3.Distance(WorldCenter, s.WorldCenter) <= WorldRadius + s.WorldRadius;
            return Vector3.Distance(other.bounds.ClosestPoint(WorldCenter), WorldCenter) <= WorldRadius;
        }

        internal override bool Contains(Vector3 p) => Vector3.Distance(p, WorldCenter) <= WorldRadius;

        internal override bool RayHit(Ray ray, float maxDistance, out float distance)
        {
            Vector3 m = ray.origin - WorldCenter;
            float b = Vector3.Dot(m, ray.direction), c = Vector3.Dot(m, m) - WorldRadius * WorldRadius;
            distance = 0f;
            if (c > 0f && b > 0f) return false;
            float disc = b * b - c;
            if (disc < 0f) return false;
            // A ray starting inside the sphere hits at distance 0, unlike Unity, where a raycast
            // ignores colliders that contain its origin.
            distance = Math.Max(0f, -b - (float)Math.Sqrt(disc));
            return distance <= maxDistance;
        }
    }

    public partial class CapsuleCollider : SphereCollider
    {
        /// <summary>
        /// height is kept but never used: a capsule acts as a sphere of radius, unlike Unity's
        /// capsule shape.
        /// </summary>
        public float height { get; set; } = 2f;
    }

    public partial class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;
        public float mass { get; set; } = 1f;
        /// <summary>
        /// drag never slows the body in this stub, unlike Unity.
        /// </summary>
        public float drag { get; set; }
        public RigidbodyConstraints constraints { get; set; }

        public void AddForce(Vector3 force) { velocity += force / Mathf.Max(mass, 1E-4f) * Time.fixedDeltaTime; }

        /// <summary>Moves by its velocity, with frozen axes kept; gravity is not simulated.</summary>
        internal void Integrate()
        {
            if (isKinematic || velocity == Vector3.zero) return;
            Vector3 v = velocity * Time.deltaTime;
            if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) v.x = 0f;
            if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) v.y = 0f;
            if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) v.z = 0f;
            transform.position += v;
        }
    }

    public partial class Collision
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject => collider?.gameObject;
        public Transform transform => collider?.transform;
    }

    public static partial class Physics
    {
        public const int DefaultRaycastLayers = -5;
        public const int AllLayers = -1;
        public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);

        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static void ResetContacts() => touching.Clear();

        static IEnumerable<Collider> Live() => Object.FindObjectsOfType<Collider>().Where(c => c.Live);

        /// <summary>Moves rigidbodies, then sends trigger messages for pairs that start, stay or stop overlapping.</summary>
        internal static void Step()
        {
            foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>()) body.Integrate();
            Collider[] colliders = Live().ToArray();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Length; i++)
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    // Pairs where neither is a trigger are skipped: solid colliders never push
                    // apart and never get OnCollisionEnter, Stay or Exit, as they would in Unity.
                    if (!a.isTrigger && !b.isTrigger) continue;
                    if (a.gameObject == b.gameObject) continue;
                    if (!a.Overlaps(b)) continue;
                    if (a.attachedRigidbody == b.attachedRigidbody) continue;
                    var pair = a.GetInstanceID() < b.GetInstanceID() ? (a, b) : (b, a);
                    now.Add(pair);
                }
            foreach (var pair in now)
                Send(pair, touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
            foreach (var pair in touching.ToArray())
                if (!now.Contains(pair))
                {
                    if (pair.Item1 != null && pair.Item2 != null && pair.Item1.gameObject != null && pair.Item2.gameObject != null)
                        Send(pair, "OnTriggerExit");
                }
            touching.Clear();
            touching.UnionWith(now);
        }

        static void Send((Collider a, Collider b) pair, string message)
        {
            if (pair.a.gameObject != null) Engine.SendPhysicsMessage(pair.a.gameObject, message, pair.b);
            if (pair.b.gameObject != null) Engine.SendPhysicsMessage(pair.b.gameObject, message, pair.a);
        }

        static bool Accepts(Collider c, int layerMask, QueryTriggerInteraction q) =>
            (layerMask & (1 << c.gameObject.layer)) != 0 && !(c.isTrigger && q == QueryTriggerInteraction.Ignore);

        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
        {
            var hits = new List<RaycastHit>();
            foreach (Collider c in Live())
                if (Accepts(c, layerMask, q) && c.RayHit(ray, maxDistance, out float d))
                    hits.Add(new RaycastHit { collider = c, distance = d, point = ray.GetPoint(d), normal = -ray.direction });
            return hits.OrderBy(h => h.distance).ToArray();
        }

        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) =>
            RaycastAll(new Ray(origin, direction), maxDistance, layerMask);

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
        {
            RaycastHit[] hits = RaycastAll(ray, maxDistance, layerMask, q);
            hitInfo = hits.FirstOrDefault();
            return hits.Length > 0;
        }

        public static bool Raycast(Ray ray, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) => Raycast(ray, out _, maxDistance, layerMask);

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal) =>
            Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask, q);

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) =>
            Raycast(new Ray(origin, direction), out _, maxDistance, layerMask);

        /// <summary>A ray whose shapes are grown by the radius.</summary>
        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            var ray = new Ray(origin, direction);
            hitInfo = default;
            float best = float.MaxValue;
            foreach (Collider c in Live())
            {
                if (!Accepts(c, layerMask, QueryTriggerInteraction.UseGlobal)) continue;
                Bounds b = c.bounds;
                // Growing the box on every axis makes its corners reach further than a swept
                // sphere would; point is then on the ray at the sphere's centre, where Unity gives
                // the contact point on the collider.
                b.extents += Vector3.one * radius;
                var grown = new Bounds(b.center, b.size);
                float d;
                if (!RayBounds(ray, grown, maxDistance, out d) || d >= best) continue;
                best = d;
                hitInfo = new RaycastHit { collider = c, distance = d, point = ray.GetPoint(d), normal = -ray.direction };
            }
            return best < float.MaxValue;
        }

        public static bool SphereCast(Ray ray, float radius, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) =>
            SphereCast(ray.origin, radius, ray.direction, out hitInfo, maxDistance, layerMask);

        internal static bool RayBounds(Ray ray, Bounds b, float maxDistance, out float distance)
        {
            // tmin starts at 0, so a ray whose origin is inside the box hits at distance 0, which
            // Unity's raycasts do not report.
            float tmin = 0f, tmax = maxDistance;
            distance = 0f;
            for (int axis = 0; axis < 3; axis++)
            {
                float o = ray.origin[axis], d = ray.direction[axis];
                if (Math.Abs(d) < 1E-8f)
                {
                    if (o < b.min[axis] || o > b.max[axis]) return false;
                    continue;
                }
                float t1 = (b.min[axis] - o) / d, t2 = (b.max[axis] - o) / d;
                if (t1 > t2) (t1, t2) = (t2, t1);
                tmin = Math.Max(tmin, t1);
                tmax = Math.Min(tmax, t2);
                if (tmin > tmax) return false;
            }
            distance = tmin;
            return true;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal) =>
            Live().Where(c => Accepts(c, layerMask, q) && Vector3.Distance(c.bounds.ClosestPoint(position), position) <= radius).ToArray();
    }
}
