// Stand-in for Unity's 2D physics: axis-aligned boxes, trigger enter/exit messages, raycasts by
// layer mask, and bodies with velocity, forces and gravity that solid boxes without a body stop.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        internal virtual (Vector2 center, Vector2 half) Box() => (transform.TransformPoint(offset), new Vector2(0, 0));
        internal bool Live => this && isEnabled && gameObject.activeInHierarchy;
        internal Rigidbody2D Body => GetComponentInParent<Rigidbody2D>();
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal override (Vector2 center, Vector2 half) Box()
        {
            var scale = transform.lossyScale;
            return (transform.TransformPoint(offset), new Vector2(Math.Abs(size.x * scale.x) / 2, Math.Abs(size.y * scale.y) / 2));
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public float gravityScale = 1;
        public float mass = 1;

        /// <summary>A force over one physics step of Time.fixedDeltaTime, as Unity applies it.</summary>
        public void AddForce(Vector2 force) => velocity += force * (Time.fixedDeltaTime / mass);
    }

    /// <summary>While enabled it holds its body where it hangs.</summary>
    public class HingeJoint2D : Behaviour { }

    /// <summary>
    /// Unlike Unity's RaycastHit2D, this struct has no implicit conversion to bool, so a miss shows
    /// only as a null collider, with its distance then 0.
    /// </summary>
    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
        public float distance;
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        internal static readonly HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        static List<Collider2D> Colliders() =>
            Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider2D>()).Where(c => c.isEnabled).ToList();

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            var hit = new RaycastHit2D { distance = float.MaxValue };
            var dir = direction.normalized;
            foreach (var c in Colliders().Where(c => ((1 << c.gameObject.layer) & layerMask) != 0))
            {
                var (center, half) = c.Box();
                float near = 0, far = distance;
                if (Slab(origin.x, dir.x, center.x - half.x, center.x + half.x, ref near, ref far) &&
                    Slab(origin.y, dir.y, center.y - half.y, center.y + half.y, ref near, ref far) && near < hit.distance)
                    hit = new RaycastHit2D { collider = c, distance = near, point = origin + dir * near };
            }
            if (hit.collider == null) hit.distance = 0;
            return hit;
        }

        static bool Slab(float origin, float dir, float min, float max, ref float near, ref float far)
        {
            if (Math.Abs(dir) < 1e-7f) return origin >= min && origin <= max;
            float a = (min - origin) / dir, b = (max - origin) / dir;
            near = Math.Max(near, Math.Min(a, b));
            far = Math.Min(far, Math.Max(a, b));
            return near <= far;
        }

        static bool Overlap(Collider2D a, Collider2D b, out Vector2 push)
        {
            var (ca, ha) = a.Box();
            var (cb, hb) = b.Box();
            float dx = ha.x + hb.x - Math.Abs(ca.x - cb.x), dy = ha.y + hb.y - Math.Abs(ca.y - cb.y);
            push = dx < dy ? new Vector2(ca.x < cb.x ? -dx : dx, 0) : new Vector2(0, ca.y < cb.y ? -dy : dy);
            return dx > 0 && dy > 0;
        }

        internal static void Simulate(float dt)
        {
            var colliders = Colliders();
            var bodies = Engine.objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Rigidbody2D>()).Where(b => b != null).ToList();
            var solids = colliders.Where(c => !c.isTrigger && c.Body == null).ToList();
            foreach (var body in bodies)
            {
                var t = body.transform;
                var hinge = body.GetComponent<HingeJoint2D>();
                if (hinge != null && hinge.isEnabled)
                {
                    body.velocity = new Vector2(0, 0);
                    continue;
                }
                body.velocity += gravity * (body.gravityScale * dt);
                t.rotation = Quaternion.Euler(0, 0, body.angularVelocity * dt) * t.rotation;
                t.position += (Vector3)(body.velocity * dt);
                // Only a body's own solid boxes are pushed out of static solids. Bodies never
                // block one another and no OnCollisionEnter2D message is sent, whereas Unity
                // collides dynamic bodies with each other and sends collision messages.
                foreach (var own in colliders.Where(c => !c.isTrigger && c.gameObject == body.gameObject))
                    foreach (var solid in solids)
                        if (Overlap(own, solid, out var push))
                        {
                            t.position += (Vector3)push;
                            if (push.x * body.velocity.x < 0) body.velocity.x = 0;
                            if (push.y * body.velocity.y < 0) body.velocity.y = 0;
                        }
            }

            var touching = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    // Unity sends trigger messages only when at least one of the two colliders has
                    // a Rigidbody2D, and it also sends OnTriggerStay2D each step. This stub pairs
                    // overlapping colliders even when neither has a body, and sends only enter and
                    // exit.
                    if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && (a.Body == null || a.Body != b.Body) && Overlap(a, b, out _))
                        touching.Add(a.instanceId < b.instanceId ? (a, b) : (b, a));
                }
            var left = contacts.Where(p => !touching.Contains(p)).ToList();
            var entered = touching.Where(p => !contacts.Contains(p)).ToList();
            contacts.Clear();
            contacts.UnionWith(touching);
            foreach (var (a, b) in left) Tell("OnTriggerExit2D", a, b);
            foreach (var (a, b) in entered) Tell("OnTriggerEnter2D", a, b);
        }

        /// <summary>An object that goes inactive leaves its contacts; the other side is told.</summary>
        internal static void Forget(GameObject go)
        {
            foreach (var (a, b) in contacts.Where(p => p.Item1.gameObject == go || p.Item2.gameObject == go).ToList())
            {
                contacts.Remove((a, b));
                Tell("OnTriggerExit2D", a, b);
            }
        }

        static void Tell(string message, Collider2D a, Collider2D b)
        {
            if (a.Live) Engine.SendAll(a.gameObject, message, b);
            if (b.Live) Engine.SendAll(b.gameObject, message, a);
        }
    }
}
