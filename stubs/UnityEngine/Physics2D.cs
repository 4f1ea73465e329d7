// Stand-in for Unity's 2D physics module (Rigidbody2D, Collider2D, BoxCollider2D, CircleCollider2D,
// Collision2D, Physics2D.Raycast): bodies move by velocity and gravity each fixed step, circle and
// oriented-box colliders are tested for overlap in sub-steps, and OnTriggerEnter2D / OnTriggerExit2D /
// OnCollisionEnter2D are sent once per contact. No friction, bounce or joints.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public sealed class Rigidbody2D : Component
    {
        [SerializeField] private Vector2 _velocity;
        [SerializeField] private float _angularVelocity;
        [SerializeField] private float _gravityScale = 1f;
        [SerializeField] private bool _isKinematic;
        [SerializeField] private bool _freezeRotation;

        static Rigidbody2D()
        {
            Physics2D.Hook();
        }

        public Vector2 velocity { get { return _velocity; } set { _velocity = value; } }

        /// <summary>Degrees per second about z.</summary>
        public float angularVelocity { get { return _angularVelocity; } set { _angularVelocity = value; } }

        public float gravityScale { get { return _gravityScale; } set { _gravityScale = value; } }
        public bool isKinematic { get { return _isKinematic; } set { _isKinematic = value; } }
        public bool freezeRotation { get { return _freezeRotation; } set { _freezeRotation = value; } }
    }

    public abstract class Collider2D : Behaviour
    {
        [SerializeField] private bool _isTrigger;
        [SerializeField] private Vector2 _offset;

        static Collider2D()
        {
            Physics2D.Hook();
        }

        public bool isTrigger { get { return _isTrigger; } set { _isTrigger = value; } }
        public Vector2 offset { get { return _offset; } set { _offset = value; } }

        /// <summary>The body on this object, else on the nearest parent that has one.</summary>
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

        internal abstract Physics2D.Shape WorldShape();
    }

    public sealed class BoxCollider2D : Collider2D
    {
        [SerializeField] private Vector2 _size = new Vector2(1f, 1f);

        public Vector2 size { get { return _size; } set { _size = value; } }

        internal override Physics2D.Shape WorldShape()
        {
            float hx = _size.x * 0.5f, hy = _size.y * 0.5f;
            Vector2 o = offset;
            Vector2[] pts =
            {
                transform.TransformPoint(new Vector3(o.x - hx, o.y - hy, 0f)),
                transform.TransformPoint(new Vector3(o.x + hx, o.y - hy, 0f)),
                transform.TransformPoint(new Vector3(o.x + hx, o.y + hy, 0f)),
                transform.TransformPoint(new Vector3(o.x - hx, o.y + hy, 0f))
            };
            return Physics2D.Shape.Box(this, transform.TransformPoint(new Vector3(o.x, o.y, 0f)), pts);
        }
    }

    public sealed class CircleCollider2D : Collider2D
    {
        [SerializeField] private float _radius = 0.5f;

        public float radius { get { return _radius; } set { _radius = value; } }

        internal override Physics2D.Shape WorldShape()
        {
            Vector3 s = transform.lossyScale;
            float r = _radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
            Vector2 o = offset;
            return Physics2D.Shape.Circle(this, transform.TransformPoint(new Vector3(o.x, o.y, 0f)), r);
        }
    }

    /// <summary>What a script's OnCollisionEnter2D receives: the other side of the contact.</summary>
    public sealed class Collision2D
    {
        public Collision2D(Collider2D other)
        {
            collider = other;
            rigidbody = other.attachedRigidbody;
        }

        public Collider2D collider { get; private set; }
        public Rigidbody2D rigidbody { get; private set; }
        public GameObject gameObject { get { return rigidbody != null ? rigidbody.gameObject : collider.gameObject; } }
    }

    public struct RaycastHit2D
    {
        /// <summary>
        /// This stub's hit carries only the collider, unlike Unity's RaycastHit2D, which also
        /// reports the point, normal, distance and fraction of the hit.
        /// </summary>
        public RaycastHit2D(Collider2D collider)
        {
            this.collider = collider;
        }

        public Collider2D collider { get; private set; }

        public static implicit operator bool(RaycastHit2D hit)
        {
            return hit.collider != null;
        }
    }

    public static class Physics2D
    {
        private const float Gravity = -9.81f;
        private const int MaxSubSteps = 64;

        private static bool _hooked;
        private static HashSet<Pair> _contacts = new HashSet<Pair>();

        internal static void Hook()
        {
            if (_hooked) return;
            _hooked = true;
            Engine.FixedUpdate += Step;
            Engine.Resetting += () => _contacts = new HashSet<Pair>();
        }

        /// <summary>
        /// The nearest enabled collider on an active object whose layer bit is in layerMask, met by the
        /// ray from origin along direction within distance (a ray starting inside a collider meets it at 0).
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity,
            int layerMask = -1)
        {
            Vector2 d = direction.normalized;
            RaycastHit2D best = default(RaycastHit2D);
            float bestT = distance;
            foreach (Collider2D c in Gather(null))
            {
                // Unity's layerMask default leaves out layer 2 (Ignore Raycast). This stub's
                // default of -1 keeps every bit set, so colliders on that layer can still be hit.
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                float t = RayDistance(c.WorldShape(), origin, d);
                if (t < 0f || t > bestT || (best.collider != null && t >= bestT)) continue;
                bestT = t;
                best = new RaycastHit2D(c);
            }
            return best;
        }

        // One fixed step: gravity, then the move in sub-steps short enough that no collider can pass
        // another within one, testing contacts after each.
        private static void Step()
        {
            float dt = Time.fixedDeltaTime;
            var bodies = new List<Rigidbody2D>();
            List<Collider2D> colliders = Gather(bodies);

            foreach (Rigidbody2D b in bodies)
            {
                if (!b.isKinematic)
                {
                    b.velocity = new Vector2(b.velocity.x, b.velocity.y + Gravity * b.gravityScale * dt);
                }
            }

            float minSize = float.MaxValue, maxMove = 0f;
            foreach (Collider2D c in colliders)
            {
                Shape s = c.WorldShape();
                minSize = Math.Min(minSize, s.MinSize);
                if (s.Body != null) maxMove = Math.Max(maxMove, s.Body.velocity.magnitude * dt);
            }
            int steps = 1;
            if (maxMove > 0f)
            {
                float limit = 0.5f * Math.Max(minSize, 0.02f);
                steps = Math.Min(MaxSubSteps, Math.Max(1, (int)Math.Ceiling(maxMove / limit)));
            }

            float h = dt / steps;
            for (int i = 0; i < steps; i++)
            {
                foreach (Rigidbody2D b in bodies)
                {
                    if (b != null && b.gameObject.activeInHierarchy) Move(b, h);
                }
                UpdateContacts(colliders);
            }
        }

        private static void Move(Rigidbody2D b, float h)
        {
            Transform t = b.transform;
            Vector2 v = b.velocity;
            if (v.x != 0f || v.y != 0f)
            {
                Vector3 p = t.position;
                t.position = new Vector3(p.x + v.x * h, p.y + v.y * h, p.z);
            }
            // Kinematic bodies never turn here, whatever their angularVelocity. In Unity a
            // kinematic Rigidbody2D still moves by both its velocity and its angularVelocity.
            if (!b.isKinematic && !b.freezeRotation && b.angularVelocity != 0f)
            {
                t.rotation = Quaternion.AngleAxis(b.angularVelocity * h, Vector3.forward) * t.rotation;
            }
        }

        // Enabled colliders (and, when asked, bodies) on active objects, in creation order.
        private static List<Collider2D> Gather(List<Rigidbody2D> bodies)
        {
            var colliders = new List<Collider2D>();
            foreach (GameObject go in Engine.AllObjects)
            {
                IReadOnlyList<Component> comps = go.Components;
                bool? active = null;
                for (int i = 0; i < comps.Count; i++)
                {
                    Collider2D c = comps[i] as Collider2D;
                    Rigidbody2D b = comps[i] as Rigidbody2D;
                    if (c == null && (b == null || bodies == null)) continue;
                    if (active == null) active = go.activeInHierarchy;
                    if (!active.Value)
                    {
                        // An inactive object's body leaves the simulation and comes back at rest.
                        if (b != null) b.velocity = Vector2.zero;
                        if (b != null) b.angularVelocity = 0f;
                        continue;
                    }
                    if (c != null && c.enabled) colliders.Add(c);
                    if (b != null) bodies.Add(b);
                }
            }
            return colliders;
        }

        private static bool Live(Collider2D c)
        {
            return c != null && c.enabled && c.gameObject.activeInHierarchy;
        }

        private static bool Dynamic(Rigidbody2D b)
        {
            return b != null && !b.isKinematic;
        }

        // Finds the pairs that overlap now; new ones get their enter message, trigger pairs that are
        // gone get OnTriggerExit2D.
        private static void UpdateContacts(List<Collider2D> colliders)
        {
            var shapes = new List<Shape>();
            foreach (Collider2D c in colliders)
            {
                if (Live(c)) shapes.Add(c.WorldShape());
            }

            var now = new HashSet<Pair>();
            var entered = new List<Pair>();
            for (int i = 0; i < shapes.Count; i++)
            {
                for (int j = i + 1; j < shapes.Count; j++)
                {
                    Shape a = shapes[i], b = shapes[j];
                    if (a.Body == null && b.Body == null) continue;
                    if (ReferenceEquals(a.Body, b.Body)) continue;
                    if (ReferenceEquals(a.Collider.gameObject, b.Collider.gameObject)) continue;
                    bool trigger = a.Collider.isTrigger || b.Collider.isTrigger;
                    // Pairs that are not triggers only get a message. Neither body is pushed back
                    // or has its velocity changed, so the colliders pass through each other,
                    // unlike Unity, which separates them.
                    if (!trigger && !Dynamic(a.Body) && !Dynamic(b.Body)) continue;
                    if (!Overlap(a, b)) continue;
                    var pair = new Pair(a.Collider, b.Collider, trigger);
                    now.Add(pair);
                    if (!_contacts.Contains(pair)) entered.Add(pair);
                }
            }

            // Only trigger pairs are checked for leaving, so OnCollisionExit2D is never sent.
            // OnTriggerStay2D and OnCollisionStay2D are never sent either, unlike Unity, which
            // sends all of them.
            var exited = new List<Pair>();
            foreach (Pair p in _contacts)
            {
                if (p.Trigger && !now.Contains(p)) exited.Add(p);
            }
            _contacts = now;

            foreach (Pair p in exited)
            {
                Send(p.A, "OnTriggerExit2D", p.B);
                Send(p.B, "OnTriggerExit2D", p.A);
            }
            foreach (Pair p in entered)
            {
                if (p.Trigger)
                {
                    Send(p.A, "OnTriggerEnter2D", p.B);
                    Send(p.B, "OnTriggerEnter2D", p.A);
                }
                else
                {
                    Send(p.A, "OnCollisionEnter2D", new Collision2D(p.B));
                    Send(p.B, "OnCollisionEnter2D", new Collision2D(p.A));
                }
            }
        }

        // To the collider's object, and to its body's object when that is another one.
        private static void Send(Collider2D self, string method, object arg)
        {
            if (self == null || !self.gameObject.activeInHierarchy) return;
            GameObject go = self.gameObject;
            Rigidbody2D body = self.attachedRigidbody;
            Engine.SendMessage(go, method, arg);
            if (body != null && !ReferenceEquals(body.gameObject, go) && body.gameObject.activeInHierarchy)
            {
                Engine.SendMessage(body.gameObject, method, arg);
            }
        }

        private static bool Overlap(Shape a, Shape b)
        {
            float dx = a.Center.x - b.Center.x, dy = a.Center.y - b.Center.y, rr = a.Radius + b.Radius;
            if (dx * dx + dy * dy > rr * rr) return false;
            if (a.Points == null && b.Points == null) return true;
            if (a.Points == null) return CircleTouchesPolygon(a.Center, a.Radius, b.Points);
            if (b.Points == null) return CircleTouchesPolygon(b.Center, b.Radius, a.Points);
            return !Separated(a.Points, b.Points) && !Separated(b.Points, a.Points);
        }

        private static float Cross(float ax, float ay, float bx, float by)
        {
            return ax * by - ay * bx;
        }

        private static bool Inside(Vector2 p, Vector2[] poly)
        {
            bool pos = false, neg = false;
            for (int i = 0; i < poly.Length; i++)
            {
                Vector2 a = poly[i], b = poly[(i + 1) % poly.Length];
                float c = Cross(b.x - a.x, b.y - a.y, p.x - a.x, p.y - a.y);
                if (c > 0f) pos = true;
                if (c < 0f) neg = true;
            }
            return !(pos && neg);
        }

        private static bool CircleTouchesPolygon(Vector2 center, float r, Vector2[] poly)
        {
            if (Inside(center, poly)) return true;
            for (int i = 0; i < poly.Length; i++)
            {
                Vector2 a = poly[i], b = poly[(i + 1) % poly.Length];
                float ex = b.x - a.x, ey = b.y - a.y, len2 = ex * ex + ey * ey;
                float u = len2 > 0f ? ((center.x - a.x) * ex + (center.y - a.y) * ey) / len2 : 0f;
                u = Math.Max(0f, Math.Min(1f, u));
                float dx = a.x + ex * u - center.x, dy = a.y + ey * u - center.y;
                if (dx * dx + dy * dy <= r * r) return true;
            }
            return false;
        }

        // True when an edge normal of p separates the two polygons (separating axis test).
        private static bool Separated(Vector2[] p, Vector2[] q)
        {
            for (int i = 0; i < p.Length; i++)
            {
                Vector2 a = p[i], b = p[(i + 1) % p.Length];
                float nx = a.y - b.y, ny = b.x - a.x;
                if (nx == 0f && ny == 0f) continue;
                float minP = float.MaxValue, maxP = float.MinValue, minQ = float.MaxValue, maxQ = float.MinValue;
                foreach (Vector2 v in p)
                {
                    float d = v.x * nx + v.y * ny;
                    minP = Math.Min(minP, d);
                    maxP = Math.Max(maxP, d);
                }
                foreach (Vector2 v in q)
                {
                    float d = v.x * nx + v.y * ny;
                    minQ = Math.Min(minQ, d);
                    maxQ = Math.Max(maxQ, d);
                }
                if (maxP < minQ || maxQ < minP) return true;
            }
            return false;
        }

        // Distance along the (unit) ray to the shape, 0 when it starts inside, -1 when it misses.
        private static float RayDistance(Shape s, Vector2 o, Vector2 d)
        {
            if (s.Points == null)
            {
                float mx = o.x - s.Center.x, my = o.y - s.Center.y;
                float b = mx * d.x + my * d.y, c = mx * mx + my * my - s.Radius * s.Radius;
                if (c <= 0f) return 0f;
                float disc = b * b - c;
                if (b > 0f || disc < 0f) return -1f;
                return -b - (float)Math.Sqrt(disc);
            }
            if (Inside(o, s.Points)) return 0f;
            float best = -1f;
            for (int i = 0; i < s.Points.Length; i++)
            {
                Vector2 a = s.Points[i], e = s.Points[(i + 1) % s.Points.Length];
                float ex = e.x - a.x, ey = e.y - a.y;
                float denom = Cross(d.x, d.y, ex, ey);
                if (Math.Abs(denom) < 1e-9f) continue;
                float wx = a.x - o.x, wy = a.y - o.y;
                float t = Cross(wx, wy, ex, ey) / denom, u = Cross(wx, wy, d.x, d.y) / denom;
                if (t >= 0f && u >= 0f && u <= 1f && (best < 0f || t < best)) best = t;
            }
            return best;
        }

        /// <summary>A collider in world space: a circle (Points null), or a box as its four corners.</summary>
        internal sealed class Shape
        {
            public Collider2D Collider;
            public Rigidbody2D Body;
            public Vector2 Center;
            public float Radius; // the circle's radius, or the box's bounding radius
            public Vector2[] Points;
            public float MinSize;

            public static Shape Circle(Collider2D c, Vector2 center, float r)
            {
                return new Shape { Collider = c, Body = c.attachedRigidbody, Center = center, Radius = r, MinSize = 2f * r };
            }

            public static Shape Box(Collider2D c, Vector2 center, Vector2[] pts)
            {
                var s = new Shape { Collider = c, Body = c.attachedRigidbody, Center = center, Points = pts };
                foreach (Vector2 p in pts)
                {
                    s.Radius = Math.Max(s.Radius, (p - center).magnitude);
                }
                s.MinSize = Math.Min((pts[1] - pts[0]).magnitude, (pts[3] - pts[0]).magnitude);
                return s;
            }
        }

        // Two colliders in contact, either order.
        private readonly struct Pair : IEquatable<Pair>
        {
            public readonly Collider2D A, B;
            public readonly bool Trigger;

            public Pair(Collider2D a, Collider2D b, bool trigger)
            {
                A = a;
                B = b;
                Trigger = trigger;
            }

            public bool Equals(Pair o)
            {
                return (ReferenceEquals(A, o.A) && ReferenceEquals(B, o.B)) ||
                       (ReferenceEquals(A, o.B) && ReferenceEquals(B, o.A));
            }

            public override bool Equals(object obj)
            {
                return obj is Pair && Equals((Pair)obj);
            }

            public override int GetHashCode()
            {
                return RuntimeHelpers.GetHashCode(A) ^ RuntimeHelpers.GetHashCode(B);
            }
        }
    }
}
