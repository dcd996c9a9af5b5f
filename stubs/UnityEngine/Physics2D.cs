// Stand-in for the Unity engine: 2D physics (bodies with gravity, circle and box colliders, triggers,
// CircleCastAll and LinecastAll, layers and the collision matrix). No solid contacts are resolved.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D
    {
        Force = 0,
        Impulse = 1
    }

    public enum RigidbodyType2D
    {
        Dynamic = 0,
        Kinematic = 1,
        Static = 2
    }

    public class Rigidbody2D : Component
    {
        private Vector2? _moveTarget;

        public Vector2 velocity { get; set; }
        public float gravityScale { get; set; } = 1f;
        public float mass { get; set; } = 1f;
        public bool isKinematic { get; set; }
        public bool simulated { get; set; } = true;
        public RigidbodyType2D bodyType
        {
            get { return isKinematic ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; }
            // Static and Kinematic both just set isKinematic. A body set to Static therefore reads
            // back as Kinematic and is still moved by its velocity in Step. In Unity a Static body
            // keeps that type and does not move.
            set { isKinematic = value != RigidbodyType2D.Dynamic; }
        }
        public Vector2 position => transform.position;

        public void AddForce(Vector2 force) { AddForce(force, ForceMode2D.Force); }

        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            if (isKinematic) return;
            velocity += mode == ForceMode2D.Impulse ? force / mass : force / mass * Time.fixedDeltaTime;
        }

        public void MovePosition(Vector2 position) { _moveTarget = position; }

        internal void Step(float dt)
        {
            if (!simulated) return;
            if (_moveTarget.HasValue)
            {
                transform.position = new Vector3(_moveTarget.Value.x, _moveTarget.Value.y, transform.position.z);
                _moveTarget = null;
                return;
            }
            if (!isKinematic) velocity += Physics2D.gravity * gravityScale * dt;
            transform.position += (Vector3)(velocity * dt);
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }

        public Rigidbody2D attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody2D body = t.GetComponent<Rigidbody2D>();
                    if (body != null) return body;
                }
                return null;
            }
        }

        internal Vector2 Center
        {
            get
            {
                Vector3 s = transform.lossyScale;
                // The offset is scaled but not rotated. Unity turns the offset with the
                // transform's rotation.
                return (Vector2)transform.position + new Vector2(offset.x * s.x, offset.y * s.y);
            }
        }

        internal virtual Vector2 HalfSize => Vector2.zero;

        /// <summary>Distance from a point to this shape (0 inside).</summary>
        internal virtual float DistanceTo(Vector2 p)
        {
            Vector2 c = Center, h = HalfSize;
            float dx = Math.Max(Math.Abs(p.x - c.x) - h.x, 0f), dy = Math.Max(Math.Abs(p.y - c.y) - h.y, 0f);
            return (float)Math.Sqrt(dx * dx + dy * dy);
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = .5f;

        internal float WorldRadius => radius * Math.Max(Math.Abs(transform.lossyScale.x), Math.Abs(transform.lossyScale.y));
        internal override Vector2 HalfSize => new Vector2(WorldRadius, WorldRadius);
        internal override float DistanceTo(Vector2 p) => Math.Max(Vector2.Distance(p, Center) - WorldRadius, 0f);
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;

        /// <summary>
        /// Rotation is never read, so boxes are axis-aligned in every overlap and distance test.
        /// Unity turns a BoxCollider2D with its transform.
        /// </summary>
        internal override Vector2 HalfSize => new Vector2(Math.Abs(size.x * transform.lossyScale.x) / 2f, Math.Abs(size.y * transform.lossyScale.y) / 2f);
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; internal set; }
        public float distance { get; internal set; }
        public Transform transform => collider != null ? collider.transform : null;
        public Rigidbody2D rigidbody => collider != null ? collider.attachedRigidbody : null;

        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public struct LayerMask
    {
        /// <summary>
        /// Every layer starts unnamed, so NameToLayer("Default") is -1 here. Unity names its
        /// built-in layers, with Default at 0.
        /// </summary>
        internal static readonly string[] Names = new string[32];

        public int value { get; set; }

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int mask) => new LayerMask { value = mask };

        public static int NameToLayer(string layerName) => Array.IndexOf(Names, layerName);

        public static string LayerToName(int layer) => layer >= 0 && layer < 32 ? Names[layer] ?? "" : "";

        public static int GetMask(params string[] layerNames) => layerNames.Select(NameToLayer).Where(l => l >= 0).Aggregate(0, (m, l) => m | 1 << l);
    }

    public static class Physics2D
    {
        private static readonly HashSet<(Collider2D, Collider2D)> Touching = new HashSet<(Collider2D, Collider2D)>();
        private static readonly int[] Matrix = Enumerable.Repeat(-1, 32).ToArray();

        public static Vector2 gravity { get; set; } = new Vector2(0f, -9.81f);
        public const int AllLayers = -1;

        public static void IgnoreLayerCollision(int layer1, int layer2) { IgnoreLayerCollision(layer1, layer2, true); }

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore)
        {
            if (ignore)
            {
                Matrix[layer1] &= ~(1 << layer2);
                Matrix[layer2] &= ~(1 << layer1);
            }
            else
            {
                Matrix[layer1] |= 1 << layer2;
                Matrix[layer2] |= 1 << layer1;
            }
        }

        public static bool GetIgnoreLayerCollision(int layer1, int layer2) => (Matrix[layer1] & 1 << layer2) == 0;

        internal static void Reset()
        {
            Touching.Clear();
            for (int i = 0; i < 32; i++) Matrix[i] = -1;
            gravity = new Vector2(0f, -9.81f);
        }

        private static bool InPlay(Collider2D c) => !c.destroyed && c.enabled && c.gameObject.activeInHierarchy;

        /// <summary>A collider as it stands in this step.</summary>
        private struct Shape
        {
            public Collider2D collider;
            public Rigidbody2D body;
            public Vector2 center;
            public Vector2 half;
            public float radius;
        }

        private static bool Overlap(Shape a, Shape b)
        {
            if (b.radius > 0f) return a.collider.DistanceTo(b.center) <= b.radius;
            if (a.radius > 0f) return b.collider.DistanceTo(a.center) <= a.radius;
            Vector2 d = a.center - b.center, s = a.half + b.half;
            return Math.Abs(d.x) <= s.x && Math.Abs(d.y) <= s.y;
        }

        /// <summary>Moves the bodies, then sends OnTriggerEnter2D and OnTriggerExit2D for the pairs that begin or end to overlap.</summary>
        internal static void Step(float dt)
        {
            foreach (Rigidbody2D body in PlayerLoop.Bodies.ToArray())
            {
                if (!body.destroyed && body.gameObject.activeInHierarchy) body.Step(dt);
            }
            var shapes = new List<Shape>();
            foreach (Collider2D c in PlayerLoop.Colliders)
            {
                if (!InPlay(c)) continue;
                shapes.Add(new Shape { collider = c, body = c.attachedRigidbody, center = c.Center, half = c.HalfSize, radius = c is CircleCollider2D circle ? circle.WorldRadius : 0f });
            }
            shapes.Sort((a, b) => (a.center.x - a.half.x).CompareTo(b.center.x - b.half.x));
            var now = new HashSet<(Collider2D, Collider2D)>();
            var order = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < shapes.Count; i++)
            {
                Shape a = shapes[i];
                float right = a.center.x + a.half.x;
                for (int j = i + 1; j < shapes.Count && shapes[j].center.x - shapes[j].half.x <= right; j++)
                {
                    Shape b = shapes[j];
                    if (!a.collider.isTrigger && !b.collider.isTrigger) continue;
                    if (a.body == null && b.body == null || a.body == (object)b.body) continue;
                    if (GetIgnoreLayerCollision(a.collider.gameObject.layer, b.collider.gameObject.layer)) continue;
                    if (Overlap(a, b) && now.Add(Key(a.collider, b.collider))) order.Add((a.collider, b.collider));
                }
            }
            // Only enter and exit messages are sent. Unity also sends OnTriggerStay2D each step
            // for pairs that keep overlapping.
            foreach (var pair in order)
            {
                if (Touching.Contains(Key(pair.Item1, pair.Item2))) continue;
                Send(pair.Item1, pair.Item2, "OnTriggerEnter2D");
            }
            foreach (var pair in Touching.Where(p => !now.Contains(p)).OrderBy(p => p.Item1.instanceId).ThenBy(p => p.Item2.instanceId).ToArray())
            {
                if (pair.Item1.destroyed || pair.Item2.destroyed) continue;
                Send(pair.Item1, pair.Item2, "OnTriggerExit2D");
            }
            Touching.Clear();
            Touching.UnionWith(now);
        }

        private static (Collider2D, Collider2D) Key(Collider2D a, Collider2D b) =>
            a.instanceId <= b.instanceId ? (a, b) : (b, a);

        private static void Send(Collider2D a, Collider2D b, string message)
        {
            if (!a.destroyed && !b.destroyed && a.gameObject.activeInHierarchy) a.gameObject.SendMessage(message, b, SendMessageOptions.DontRequireReceiver);
            if (!a.destroyed && !b.destroyed && b.gameObject.activeInHierarchy) b.gameObject.SendMessage(message, a, SendMessageOptions.DontRequireReceiver);
        }

        /// <summary>Colliders on the mask's layers that a circle moved from origin along direction touches, nearest first
        /// (by the distance moved, then by how far their centre is from the origin).</summary>
        public static RaycastHit2D[] CircleCastAll(Vector2 origin, float radius, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = AllLayers)
        {
            Vector2 dir = direction.normalized;
            // An unlimited cast is cut to 10000 units, so colliders beyond that are missed.
            // Unity's cast has no such limit.
            if (float.IsInfinity(distance)) distance = 1e4f;
            var hits = new List<RaycastHit2D>();
            foreach (Collider2D c in PlayerLoop.Colliders)
            {
                if ((layerMask & 1 << c.gameObject.layer) == 0 || !InPlay(c)) continue;
                Vector2 center = c.Center;
                float along = Mathf.Clamp(Vector2.Dot(center - origin, dir), 0f, distance);
                if (Vector2.Distance(origin + dir * along, center) > radius + c.HalfSize.magnitude + 1e-3f) continue;
                float t = FirstTouch(c, origin, dir, distance, radius);
                if (t < 0f) continue;
                // The hit point is where the moving circle's centre sits at first touch, not the
                // contact point on the collider's surface that Unity reports. With radius 0, as in
                // LinecastAll, the two lie within the 1e-4 reach of each other.
                hits.Add(new RaycastHit2D { collider = c, distance = t, point = origin + dir * t });
            }
            return hits.OrderBy(h => h.distance).ThenBy(h => Vector2.Distance(origin, h.collider.Center)).ToArray();
        }

        public static RaycastHit2D[] LinecastAll(Vector2 start, Vector2 end, int layerMask = AllLayers) =>
            CircleCastAll(start, 0f, end - start, Vector2.Distance(start, end), layerMask);

        /// <summary>The first distance along the path at which the circle touches the collider, or -1.
        /// The distance to a convex shape is convex along a line: find its least, then the first point within reach.</summary>
        private static float FirstTouch(Collider2D c, Vector2 origin, Vector2 dir, float distance, float radius)
        {
            float reach = radius + 1e-4f;
            if (c.DistanceTo(origin) <= reach) return 0f;
            if (distance <= 0f) return -1f;
            float lo = 0f, hi = distance;
            for (int i = 0; i < 60; i++)
            {
                float m1 = lo + (hi - lo) / 3f, m2 = hi - (hi - lo) / 3f;
                if (c.DistanceTo(origin + dir * m1) < c.DistanceTo(origin + dir * m2)) hi = m2;
                else lo = m1;
            }
            if (c.DistanceTo(origin + dir * lo) > reach) return -1f;
            float near = 0f, far = lo;
            for (int i = 0; i < 40; i++)
            {
                float mid = (near + far) / 2f;
                if (c.DistanceTo(origin + dir * mid) <= reach) far = mid;
                else near = mid;
            }
            return far;
        }
    }
}
