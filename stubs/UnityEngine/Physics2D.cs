// Stand-in for Unity's colliders (Collider, Collider2D, BoxCollider2D, CircleCollider2D) and the 2D trigger step: overlaps are tested each FixedUpdate and OnTriggerEnter2D/Stay2D/Exit2D sent.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        [SerializeField] bool m_Enabled = true;

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
    }

    public abstract class Collider2D : Behaviour
    {
        [SerializeField] bool m_IsTrigger;
        [SerializeField] Vector2 m_Offset;

        protected Collider2D() { TriggerWorld.Add(this); }

        public bool isTrigger { get { return m_IsTrigger; } set { m_IsTrigger = value; } }
        public Vector2 offset { get { return m_Offset; } set { m_Offset = value; } }

        /// <summary>Enabled, on an active object of the scene (not a prefab template).</summary>
        internal bool Live { get { return !destroyed && !gameObject.isTemplate && isActiveAndEnabled; } }

        /// <summary>The shape in world space, through the object's position, rotation and scale.</summary>
        internal abstract Shape WorldShape();

        public bool OverlapPoint(Vector2 point) { return WorldShape().Contains(point); }
    }

    public sealed class BoxCollider2D : Collider2D
    {
        [SerializeField] Vector2 m_Size = Vector2.one;

        public Vector2 size { get { return m_Size; } set { m_Size = value; } }

        internal override Shape WorldShape()
        {
            Vector2 h = m_Size / 2, o = offset;
            return Shape.Polygon(new[] { new Vector2(-h.x, -h.y), new Vector2(h.x, -h.y), new Vector2(h.x, h.y), new Vector2(-h.x, h.y) }
                .Select(c => (Vector2)transform.TransformPoint(o + c)).ToArray());
        }
    }

    public sealed class CircleCollider2D : Collider2D
    {
        [SerializeField] float m_Radius = 0.5f;

        public float radius { get { return m_Radius; } set { m_Radius = value; } }

        /// <summary>The radius grows with the larger of the x and y scales.</summary>
        internal override Shape WorldShape()
        {
            Vector3 s = transform.lossyScale;
            return Shape.Circle(transform.TransformPoint(offset), m_Radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)));
        }
    }

    /// <summary>A convex polygon or a circle in world space, with its bounding box.</summary>
    internal sealed class Shape
    {
        Vector2[] poly;
        Vector2 center;
        float radius;
        internal Vector2 min, max;

        internal static Shape Circle(Vector2 center, float radius)
        {
            return new Shape { center = center, radius = radius, min = center - new Vector2(radius, radius), max = center + new Vector2(radius, radius) };
        }

        internal static Shape Polygon(Vector2[] corners)
        {
            return new Shape
            {
                poly = corners,
                min = new Vector2(corners.Min(v => v.x), corners.Min(v => v.y)),
                max = new Vector2(corners.Max(v => v.x), corners.Max(v => v.y))
            };
        }

        internal bool Contains(Vector2 p)
        {
            if (poly == null) return (p - center).sqrMagnitude <= radius * radius;
            float sign = 0;
            for (int i = 0; i < poly.Length; i++)
            {
                Vector2 a = poly[i], b = poly[(i + 1) % poly.Length];
                float cross = (b.x - a.x) * (p.y - a.y) - (b.y - a.y) * (p.x - a.x);
                if (cross == 0) continue;
                if (sign == 0) sign = Math.Sign(cross);
                else if (Math.Sign(cross) != sign) return false;
            }
            return true;
        }

        internal bool Overlaps(Shape o)
        {
            if (max.x < o.min.x || o.max.x < min.x || max.y < o.min.y || o.max.y < min.y) return false;
            if (poly == null && o.poly == null) return (center - o.center).sqrMagnitude <= (radius + o.radius) * (radius + o.radius);
            if (poly == null) return o.TouchesCircle(center, radius);
            if (o.poly == null) return TouchesCircle(o.center, o.radius);
            return !Separated(poly, o.poly) && !Separated(o.poly, poly);
        }

        bool TouchesCircle(Vector2 c, float r)
        {
            if (Contains(c)) return true;
            for (int i = 0; i < poly.Length; i++)
            {
                Vector2 a = poly[i], ab = poly[(i + 1) % poly.Length] - a;
                float t = ab.sqrMagnitude > 0 ? Mathf.Clamp01(Vector2.Dot(c - a, ab) / ab.sqrMagnitude) : 0;
                if ((a + ab * t - c).sqrMagnitude <= r * r) return true;
            }
            return false;
        }

        /// <summary>Whether a normal of one of p's edges separates the two polygons.</summary>
        static bool Separated(Vector2[] p, Vector2[] q)
        {
            for (int i = 0; i < p.Length; i++)
            {
                Vector2 edge = p[(i + 1) % p.Length] - p[i], axis = new Vector2(-edge.y, edge.x);
                if (p.Max(v => Vector2.Dot(v, axis)) < q.Min(v => Vector2.Dot(v, axis))) return true;
                if (q.Max(v => Vector2.Dot(v, axis)) < p.Min(v => Vector2.Dot(v, axis))) return true;
            }
            return false;
        }
    }

    /// <summary>The trigger step: each FixedUpdate, pairs of live colliders on different objects, at least one a
    /// trigger, that overlap get OnTriggerEnter2D (new), OnTriggerStay2D (still) and OnTriggerExit2D (no longer)
    /// on both objects, each with the other collider.</summary>
    internal static class TriggerWorld
    {
        static readonly List<Collider2D> colliders = new List<Collider2D>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        static TriggerWorld()
        {
            Engine.FixedStep += Step;
            Engine.Resetting += () => { colliders.Clear(); touching.Clear(); };
        }

        internal static void Add(Collider2D collider) { colliders.Add(collider); }

        internal static Collider2D[] Live()
        {
            colliders.RemoveAll(c => c.destroyed);
            return colliders.Where(c => c.Live).ToArray();
        }

        static void Step()
        {
            Collider2D[] live = Live();
            Shape[] shapes = live.Select(c => c.WorldShape()).ToArray();
            var now = new HashSet<(Collider2D, Collider2D)>();
            // Any two live colliders on different objects that overlap, one of them a trigger, get
            // messages here without any Rigidbody2D, and layers are not consulted. Unity sends
            // trigger messages only when at least one collider of the pair has a Rigidbody2D, and
            // it skips pairs that its layer collision matrix excludes.
            for (int i = 0; i < live.Length; i++)
                for (int j = i + 1; j < live.Length; j++)
                    if ((live[i].isTrigger || live[j].isTrigger) && live[i].gameObject != live[j].gameObject && shapes[i].Overlaps(shapes[j]))
                        now.Add((live[i], live[j]));
            foreach (var pair in touching.Where(p => !now.Contains(p)).ToArray()) Send("OnTriggerExit2D", pair);
            foreach (var pair in now) Send(touching.Contains(pair) ? "OnTriggerStay2D" : "OnTriggerEnter2D", pair);
            touching = now;
        }

        static void Send(string message, (Collider2D a, Collider2D b) pair)
        {
            // The message goes only to the collider's own object. Unity also sends it to the
            // object of the attached Rigidbody2D when that is a different object.
            if (!pair.a.destroyed) pair.a.gameObject.SendMessage(message, pair.b, SendMessageOptions.DontRequireReceiver);
            if (!pair.b.destroyed) pair.b.gameObject.SendMessage(message, pair.a, SendMessageOptions.DontRequireReceiver);
        }
    }
}
