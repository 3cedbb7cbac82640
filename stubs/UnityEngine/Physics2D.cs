// Stand-in for the game engine, not the engine itself: plain 2D physics with no gravity and no
// collision response. Bodies move by their velocity; overlapping boxes get contact messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public float mass = 1;
        public bool isKinematic;

        public Vector2 position
        {
            get => transform.position;
            set => transform.position = new Vector3(value.x, value.y, transform.position.z);
        }

        public void AddForce(Vector2 force) => velocity += force / mass * Time.deltaTime;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;

        public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);

        public bool OverlapPoint(Vector2 point)
        {
            Bounds b = bounds;
            return point.x >= b.min.x && point.x <= b.max.x && point.y >= b.min.y && point.y <= b.max.y;
        }
    }

    public sealed class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        /// <summary>Axis-aligned, of the object's scale.</summary>
        public override Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                // The box ignores the transform's rotation, whereas in Unity a box collider turns
                // with its object.
                return new Bounds(transform.position, new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), 0));
            }
        }
    }

    public sealed class Collision2D
    {
        internal Collision2D(Collider2D other)
        {
            collider = other;
            gameObject = other.attachedRigidbody?.gameObject ?? other.gameObject;
        }

        public Collider2D collider { get; }
        public GameObject gameObject { get; }
    }

    public static class Physics2D
    {
        static List<(Collider2D, Collider2D, bool)> contacts = new List<(Collider2D, Collider2D, bool)>();
        static readonly HashSet<(Collider2D, Collider2D)> ignored = new HashSet<(Collider2D, Collider2D)>();

        public static void IgnoreCollision(Collider2D a, Collider2D b)
        {
            ignored.Add((a, b));
            ignored.Add((b, a));
        }

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius) => Colliders().Where(c =>
        {
            Bounds b = c.bounds;
            float dx = Math.Max(Math.Max(b.min.x - point.x, point.x - b.max.x), 0);
            float dy = Math.Max(Math.Max(b.min.y - point.y, point.y - b.max.y), 0);
            return dx * dx + dy * dy <= radius * radius;
        }).ToArray();

        static List<Collider2D> Colliders() => Engine.SceneObjects().Where(g => g.activeInHierarchy)
            .SelectMany(g => g.components.OfType<Collider2D>()).Where(c => c.enabled).ToList();

        internal static void Reset()
        {
            contacts.Clear();
            ignored.Clear();
        }

        internal static void Step()
        {
            foreach (Rigidbody2D body in Engine.SceneObjects().Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Rigidbody2D>()).Where(b => b != null))
            {
                body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
                body.transform.rotation = Quaternion.Euler(0, 0, body.angularVelocity * Time.deltaTime) * body.transform.rotation;
            }

            List<Collider2D> all = Colliders();
            var now = new List<(Collider2D, Collider2D, bool)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider2D a = all[i], b = all[j];
                    Rigidbody2D ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    // Two kinematic bodies still get contacts here, whereas Unity by default
                    // reports no collision between two kinematic bodies unless full kinematic
                    // contacts are turned on.
                    if (ra == null && rb == null || ra == rb || ignored.Contains((a, b)) || !Overlap(a.bounds, b.bounds)) continue;
                    now.Add((a, b, a.isTrigger || b.isTrigger));
                }
            var previous = contacts;
            contacts = now;

            foreach (var (a, b, trigger) in now.Where(k => !previous.Contains(k)))
                if (trigger) Both(a, b, "OnTriggerEnter2D");
                else
                {
                    Tell(a, "OnCollisionEnter2D", new Collision2D(b));
                    Tell(b, "OnCollisionEnter2D", new Collision2D(a));
                }
            // Only trigger pairs get stay and exit messages here; Unity also sends
            // OnCollisionStay2D and OnCollisionExit2D for solid contacts.
            foreach (var (a, b, trigger) in now.Where(k => k.Item3)) Both(a, b, "OnTriggerStay2D");
            foreach (var (a, b, trigger) in previous.Where(k => k.Item3 && !now.Contains(k))) Both(a, b, "OnTriggerExit2D");
        }

        static bool Overlap(Bounds a, Bounds b) =>
            a.min.x < b.max.x && b.min.x < a.max.x && a.min.y < b.max.y && b.min.y < a.max.y;

        static void Both(Collider2D a, Collider2D b, string message)
        {
            Tell(a, message, b);
            Tell(b, message, a);
        }

        /// <summary>To the collider's object and, for a compound body, to its body's object too.</summary>
        static void Tell(Collider2D c, string message, object arg)
        {
            if (c.destroyed || arg is Collider2D other && other.destroyed) return;
            var targets = new List<GameObject> { c.gameObject };
            GameObject body = c.attachedRigidbody?.gameObject;
            if (body != null && body != c.gameObject) targets.Add(body);
            foreach (GameObject g in targets)
                foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour>().ToList())
                    Engine.Send(m, message, arg);
        }
    }
}
