// Stand-in for the Unity engine: plain 2D physics (bodies, axis-aligned boxes, overlaps and rays, no
// collision response) and the 3D trigger boxes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        /// <summary>Degrees a second.</summary>
        public float angularVelocity;
        public float mass = 1, drag;
        Vector2 force;

        public Vector2 position
        {
            get => transform.position;
            set => transform.position = new Vector3(value.x, value.y, transform.position.z);
        }

        /// <summary>Degrees about z; the transform holds it.</summary>
        public float rotation
        {
            // The angle lives in the transform, so it reads back within -360..360: set 400 and it
            // reads -320, while Unity's body keeps 400.
            get => 2 * Mathf.Atan2(transform.rotation.z, transform.rotation.w) * Mathf.Rad2Deg;
            set => transform.rotation = Quaternion.Euler(0, 0, value);
        }

        /// <summary>Used at the next physics step.</summary>
        public void AddForce(Vector2 f) => force += f;
        public Vector2 GetRelativeVector(Vector2 v) => transform.rotation * (Vector3)v;
        public Vector2 GetRelativePoint(Vector2 p) => position + GetRelativeVector(p);

        internal void Step(float dt)
        {
            // No gravity is applied; Unity pulls a Rigidbody2D by Physics2D.gravity times
            // gravityScale, which is 1 by default.
            velocity += force / mass * dt;
            force = default;
            velocity *= 1 / (1 + drag * dt);
            rotation += angularVelocity * dt;
            position += velocity * dt;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    /// <summary>An axis-aligned box at its object.</summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1), offset;
        internal Vector3 Center => (Vector2)transform.position + offset;
        /// <summary>
        /// A depth of 1 feeds the shared 3D overlap test, so two 2D boxes whose z differs by 2 or
        /// more never touch; Unity's 2D physics ignores z.
        /// </summary>
        internal Vector3 Half => new Vector3(size.x / 2, size.y / 2, 1);
    }

    public class Collider : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1), center;
        internal Vector3 Center => transform.position + center;
        internal Vector3 Half => size / 2;
    }

    public class Collision2D
    {
        public Collider2D collider;
        public GameObject gameObject;
    }

    public struct RaycastHit2D
    {
        /// <summary>null when nothing was hit.</summary>
        public Collider2D collider;
        public Vector2 point;
    }

    public static class Physics2D
    {
        internal static readonly HashSet<(Behaviour a, Behaviour b)> contacts = new HashSet<(Behaviour, Behaviour)>();

        static IEnumerable<T> Enabled<T>() where T : Behaviour =>
            PlayerLoop.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).Where(c => c.enabled);

        /// <summary>The nearest box on a layer in the mask that the ray meets.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            direction.Normalize();
            var hit = new RaycastHit2D();
            foreach (var box in Enabled<BoxCollider2D>().Where(b => ((1 << b.gameObject.layer) & layerMask) != 0))
            {
                float t0 = 0, t1 = distance;
                Vector3 c = box.Center, h = box.Half;
                for (int k = 0; k < 2 && t0 <= t1; k++)
                {
                    float o = k == 0 ? origin.x : origin.y, d = k == 0 ? direction.x : direction.y;
                    float lo = (k == 0 ? c.x - h.x : c.y - h.y) - o, hi = (k == 0 ? c.x + h.x : c.y + h.y) - o;
                    if (Math.Abs(d) < 1e-9f) { if (lo > 0 || hi < 0) t0 = float.PositiveInfinity; continue; }
                    t0 = Math.Max(t0, Math.Min(lo / d, hi / d));
                    t1 = Math.Min(t1, Math.Max(lo / d, hi / d));
                }
                if (t0 <= t1)
                {
                    hit = new RaycastHit2D { collider = box, point = origin + direction * t0 };
                    distance = t0;
                }
            }
            return hit;
        }

        static bool Overlap(Vector3 ca, Vector3 ha, Vector3 cb, Vector3 hb) =>
            Math.Abs(ca.x - cb.x) < ha.x + hb.x && Math.Abs(ca.y - cb.y) < ha.y + hb.y && Math.Abs(ca.z - cb.z) < ha.z + hb.z;

        /// <summary>
        /// One physics step: bodies move, then pairs of boxes that start to overlap get their enter
        /// messages and trigger pairs that part get their exit messages.
        /// </summary>
        internal static void Step(float dt)
        {
            foreach (var rb in PlayerLoop.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Rigidbody2D>()).ToList())
                rb.Step(dt);
            var now = new HashSet<(Behaviour, Behaviour)>();
            AddPairs(now, Enabled<BoxCollider2D>().ToList(), b => b.Center, b => b.Half);
            AddPairs(now, Enabled<BoxCollider>().ToList(), b => b.Center, b => b.Half);
            // Pairs get messages even when neither box has a Rigidbody2D, which Unity requires.
            foreach (var (a, b) in now.Where(p => !contacts.Contains(p)).ToList())
            {
                if (a is BoxCollider2D a2 && b is BoxCollider2D b2)
                {
                    if (a2.isTrigger || b2.isTrigger) Both(a, b, "OnTriggerEnter2D", b, a);
                    else Both(a, b, "OnCollisionEnter2D", new Collision2D { collider = b2, gameObject = b.gameObject },
                        new Collision2D { collider = a2, gameObject = a.gameObject });
                }
                else if (((Collider)a).isTrigger || ((Collider)b).isTrigger) Both(a, b, "OnTriggerEnter", b, a);
            }
            foreach (var (a, b) in contacts.Where(p => !now.Contains(p)).ToList())
            {
                if (a is BoxCollider2D a2 && b is BoxCollider2D b2) { if (a2.isTrigger || b2.isTrigger) Both(a, b, "OnTriggerExit2D", b, a); }
                else if (((Collider)a).isTrigger || ((Collider)b).isTrigger) Both(a, b, "OnTriggerExit", b, a);
            }
            contacts.Clear();
            contacts.UnionWith(now);
        }

        static void AddPairs<T>(HashSet<(Behaviour, Behaviour)> pairs, List<T> boxes, Func<T, Vector3> center, Func<T, Vector3> half) where T : Behaviour
        {
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                    if (boxes[i].gameObject != boxes[j].gameObject && Overlap(center(boxes[i]), half(boxes[i]), center(boxes[j]), half(boxes[j])))
                        pairs.Add((boxes[i], boxes[j]));
        }

        static void Both(Behaviour a, Behaviour b, string message, object toA, object toB)
        {
            PlayerLoop.Send(a.gameObject, message, toA);
            PlayerLoop.Send(b.gameObject, message, toB);
        }
    }
}
