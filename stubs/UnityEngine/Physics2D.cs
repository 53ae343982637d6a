// Stand-in for Unity's 2D physics: box and circle colliders whose overlaps raise the trigger messages each frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }

        internal Vector2 WorldCenter
        {
            get
            {
                Vector3 p = transform.TransformPoint(new Vector3(offset.x, offset.y, 0f));
                return new Vector2(p.x, p.y);
            }
        }

        internal Vector2 WorldScale
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Vector2(Mathf.Abs(s.x), Mathf.Abs(s.y));
            }
        }

        internal virtual Vector2 HalfExtents => Vector2.zero;

        public Bounds bounds
        {
            get
            {
                Vector2 c = WorldCenter, h = HalfExtents;
                return new Bounds(new Vector3(c.x, c.y, transform.position.z), new Vector3(h.x * 2f, h.y * 2f, 0f));
            }
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;

        internal override Vector2 HalfExtents
        {
            get
            {
                Vector2 s = WorldScale;
                return new Vector2(size.x * s.x * 0.5f, size.y * s.y * 0.5f);
            }
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;

        internal float WorldRadius
        {
            get
            {
                Vector2 s = WorldScale;
                return radius * Mathf.Max(s.x, s.y);
            }
        }

        internal override Vector2 HalfExtents => new Vector2(WorldRadius, WorldRadius);
    }

    /// <summary>
    /// This has an empty body: it moves nothing, and unlike Unity it isn't needed on either
    /// collider for trigger messages to be sent.
    /// </summary>
    public class Rigidbody2D : Component
    {
    }

    public static class Physics2D
    {
        static readonly HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        /// <summary>
        /// Layers are never read, so Unity's layer collision matrix plays no part here.
        /// </summary>
        static bool Live(Collider2D c) => !Object.IsNull(c) && c.enabledState;

        internal static void Step()
        {
            var colliders = new List<Collider2D>();
            foreach (GameObject go in Engine.AllLive())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is Collider2D col && Live(col) && (col is BoxCollider2D || col is CircleCollider2D)) colliders.Add(col);

            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if (a.gameObject == b.gameObject || !Overlap(a, b)) continue;
                    var key = a.GetInstanceID() < b.GetInstanceID() ? (a, b) : (b, a);
                    now.Add(key);
                }

            foreach (var pair in new List<(Collider2D, Collider2D)>(contacts))
                if (!now.Contains(pair))
                {
                    contacts.Remove(pair);
                    Notify(pair.Item1, pair.Item2, "Exit");
                }
            foreach (var pair in now)
            {
                if (!Live(pair.Item1) || !Live(pair.Item2)) continue;
                bool entered = contacts.Add(pair);
                Notify(pair.Item1, pair.Item2, entered ? "Enter" : "Stay");
            }
        }

        static void Notify(Collider2D a, Collider2D b, string phase)
        {
            // A pair with no trigger gets no message here, whereas Unity sends OnCollision…2D
            // messages to solid colliders that touch.
            if (!a.isTrigger && !b.isTrigger) return;
            Send(a, b, "OnTrigger" + phase + "2D");
            Send(b, a, "OnTrigger" + phase + "2D");
        }

        static void Send(Collider2D self, Collider2D other, string message)
        {
            if (Object.IsNull(self) || Object.IsNull(self.gameObject) || !self.gameObject.activeInHierarchy) return;
            foreach (Component c in self.gameObject.components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed && Messages.Find(c.GetType(), message, 1) != null)
                    Engine.Send(mb, message, other);
        }

        static bool Overlap(Collider2D a, Collider2D b)
        {
            if (a is CircleCollider2D ca && b is CircleCollider2D cb)
            {
                float r = ca.WorldRadius + cb.WorldRadius;
                return (ca.WorldCenter - cb.WorldCenter).sqrMagnitude < r * r;
            }
            if (a is CircleCollider2D c1) return CircleBox(c1, b);
            if (b is CircleCollider2D c2) return CircleBox(c2, a);
            // Boxes are compared as axis-aligned, so a rotated BoxCollider2D keeps its unrotated
            // extents; Unity's boxes turn with the object.
            Vector2 pa = a.WorldCenter, pb = b.WorldCenter, ha = a.HalfExtents, hb = b.HalfExtents;
            return Mathf.Abs(pa.x - pb.x) < ha.x + hb.x && Mathf.Abs(pa.y - pb.y) < ha.y + hb.y;
        }

        static bool CircleBox(CircleCollider2D c, Collider2D box)
        {
            Vector2 p = c.WorldCenter, center = box.WorldCenter, h = box.HalfExtents;
            float dx = p.x - Mathf.Clamp(p.x, center.x - h.x, center.x + h.x);
            float dy = p.y - Mathf.Clamp(p.y, center.y - h.y, center.y + h.y);
            float r = c.WorldRadius;
            return dx * dx + dy * dy < r * r;
        }

        internal static void Reset() => contacts.Clear();
    }
}
