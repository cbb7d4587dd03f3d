// Stand-in for Unity's 2D physics, triggers only: Collider2D, CircleCollider2D, BoxCollider2D, Rigidbody2D.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Has no mass, velocity or simulation in this stub; it only groups colliders into one body and
    /// picks the extra object that receives trigger messages.
    /// </summary>
    public class Rigidbody2D : Component { }

    /// <summary>
    /// Enabled colliders on active objects are tested pairwise each frame (PlayerLoop.EarlyUpdate) in
    /// world space. An overlapping pair gets OnTriggerEnter2D on its first frame, then
    /// OnTriggerStay2D every frame it overlaps (the first included), sent to the collider's object
    /// and to the object of the Rigidbody2D it belongs to.
    /// </summary>
    public abstract class Collider2D : Behaviour
    {
        static int nextId;
        readonly int id = ++nextId;
        static readonly List<Collider2D> live = new List<Collider2D>();
        static HashSet<long> touching = new HashSet<long>();
        static bool hooked;

        /// <summary>World shape: centre, circle radius or box half sizes, and the box's x axis.</summary>
        internal struct Shape { public bool box; public float cx, cy, r, hx, hy, ux, uy; }

        internal abstract Shape World();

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

        void OnEnable()
        {
            if (!live.Contains(this)) live.Add(this);
            if (!hooked) { hooked = true; PlayerLoop.EarlyUpdate += Step; }
        }

        void OnDisable() { live.Remove(this); }

        void OnDestroy() { live.Remove(this); }

        /// <summary>Centre, lossy scale and x axis of this collider in world space.</summary>
        internal Shape Frame(out float sx, out float sy)
        {
            sx = 1; sy = 1;
            for (Transform p = transform; p != null; p = p.parent)
            {
                sx *= p.localScale.x;
                sy *= p.localScale.y;
            }
            sx = Math.Abs(sx); sy = Math.Abs(sy);
            Vector3 right = transform.rotation * new Vector3(1, 0, 0);
            float len = (float)Math.Sqrt(right.x * right.x + right.y * right.y);
            Shape s = new Shape { ux = len > 0 ? right.x / len : 1, uy = len > 0 ? right.y / len : 0 };
            Vector3 pos = transform.position;
            s.cx = pos.x;
            s.cy = pos.y;
            return s;
        }

        /// <summary>
        /// Runs once per rendered frame from EarlyUpdate, where Unity steps 2D physics on its fixed
        /// timestep.
        /// </summary>
        static void Step()
        {
            live.RemoveAll(c => c == null);
            Collider2D[] cols = live.ToArray();
            Shape[] shapes = new Shape[cols.Length];
            Rigidbody2D[] bodies = new Rigidbody2D[cols.Length];
            for (int i = 0; i < cols.Length; i++)
            {
                shapes[i] = cols[i].World();
                bodies[i] = cols[i].attachedRigidbody;
            }
            HashSet<long> now = new HashSet<long>();
            List<(Collider2D a, Collider2D b, bool enter)> pairs = new List<(Collider2D, Collider2D, bool)>();
            for (int i = 0; i < cols.Length; i++)
                for (int j = i + 1; j < cols.Length; j++)
                {
                    // Unity reports a pair only when one collider is a trigger and one of them has
                    // a Rigidbody2D; here any overlap between colliders on different objects
                    // counts.
                    if (cols[i].gameObject == cols[j].gameObject) continue;
                    if (bodies[i] != null && bodies[i] == bodies[j]) continue;
                    if (!Overlap(shapes[i], shapes[j])) continue;
                    long key = ((long)Math.Min(cols[i].id, cols[j].id) << 32) | (uint)Math.Max(cols[i].id, cols[j].id);
                    now.Add(key);
                    pairs.Add((cols[i], cols[j], !touching.Contains(key)));
                }
            // Pairs that stopped overlapping are dropped without a message; Unity sends
            // OnTriggerExit2D for them.
            touching = now;
            foreach (var p in pairs)
            {
                if (p.enter)
                {
                    Send(p.a, "OnTriggerEnter2D", p.b);
                    Send(p.b, "OnTriggerEnter2D", p.a);
                }
                Send(p.a, "OnTriggerStay2D", p.b);
                Send(p.b, "OnTriggerStay2D", p.a);
            }
        }

        static void Send(Collider2D self, string message, Collider2D other)
        {
            // A handler earlier in this frame may have disabled or destroyed either collider.
            if (self == null || other == null || !live.Contains(self) || !live.Contains(other)) return;
            self.gameObject.SendMessage(message, other);
            Rigidbody2D body = self.attachedRigidbody;
            if (body != null && body.gameObject != self.gameObject)
                body.gameObject.SendMessage(message, other);
        }

        static bool Overlap(Shape a, Shape b)
        {
            if (!a.box && !b.box)
            {
                float dx = a.cx - b.cx, dy = a.cy - b.cy, r = a.r + b.r;
                return dx * dx + dy * dy < r * r;
            }
            if (a.box && b.box) return !Separated(a, b) && !Separated(b, a);
            Shape box = a.box ? a : b, c = a.box ? b : a;
            float x = c.cx - box.cx, y = c.cy - box.cy;
            float lx = x * box.ux + y * box.uy, ly = -x * box.uy + y * box.ux;
            float qx = Math.Clamp(lx, -box.hx, box.hx), qy = Math.Clamp(ly, -box.hy, box.hy);
            return (lx - qx) * (lx - qx) + (ly - qy) * (ly - qy) < c.r * c.r;
        }

        /// <summary>True when one of box a's axes separates box b from it.</summary>
        static bool Separated(Shape a, Shape b)
        {
            float dx = b.cx - a.cx, dy = b.cy - a.cy;
            for (int k = 0; k < 2; k++)
            {
                float ax = k == 0 ? a.ux : -a.uy, ay = k == 0 ? a.uy : a.ux;
                float reach = b.hx * Math.Abs(b.ux * ax + b.uy * ay) + b.hy * Math.Abs(-b.uy * ax + b.ux * ay);
                if (Math.Abs(dx * ax + dy * ay) >= (k == 0 ? a.hx : a.hy) + reach) return true;
            }
            return false;
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override Shape World()
        {
            Shape s = Frame(out float sx, out float sy);
            s.r = radius * Math.Max(sx, sy);
            return s;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal override Shape World()
        {
            Shape s = Frame(out float sx, out float sy);
            s.box = true;
            s.hx = size.x * sx / 2;
            s.hy = size.y * sy / 2;
            return s;
        }
    }
}
