// Stand-in for Unity's physics: world-axis box bounds, rigidbodies moved by their velocity, trigger and
// collision messages when two colliders start to overlap, and overlap queries. No forces or gravity.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;

        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;

        public override Bounds bounds => new Bounds(transform.position, Vector3.Scale(size, transform.lossyScale));
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;

        public override Bounds bounds => new Bounds(transform.position, 2 * radius * transform.lossyScale);
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public struct ContactPoint
    {
        public Vector3 point, normal;
    }

    public class Collision
    {
        public ContactPoint[] contacts;
    }

    public static class Physics
    {
        internal static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        static List<T> Live<T>() => Engine.Live().SelectMany(g => g.components).OfType<T>().ToList();

        static bool Overlap(Bounds a, Bounds b) =>
            a.min.x <= b.max.x && b.min.x <= a.max.x && a.min.y <= b.max.y && b.min.y <= a.max.y && a.min.z <= b.max.z && b.min.z <= a.max.z;

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask) =>
            Live<Collider>().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0
                && Vector3.Distance(c.bounds.ClosestPoint(position), position) <= radius).ToArray();

        internal static void Step()
        {
            foreach (var body in Live<Rigidbody>())
                body.transform.position += body.velocity * Time.fixedDeltaTime;
            var colliders = Live<Collider>().Select(c => (collider: c, body: c.GetComponentInParent<Rigidbody>(), bounds: c.bounds)).ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    var (a, b) = (colliders[i], colliders[j]);
                    if ((a.body == null && b.body == null) || a.body == b.body || !Overlap(a.bounds, b.bounds))
                        continue;
                    now.Add((a.collider, b.collider));
                    if (!touching.Contains((a.collider, b.collider)))
                        Enter(a.collider, b.collider);
                }
            touching.Clear();
            touching.UnionWith(now);
        }

        static void Enter(Collider a, Collider b)
        {
            if (a.isTrigger || b.isTrigger)
            {
                a.gameObject.SendMessage("OnTriggerEnter", b);
                b.gameObject.SendMessage("OnTriggerEnter", a);
                return;
            }
            a.gameObject.SendMessage("OnCollisionEnter", Contact(a, b));
            b.gameObject.SendMessage("OnCollisionEnter", Contact(b, a));
        }

        static Collision Contact(Collider self, Collider other)
        {
            Vector3 point = other.bounds.ClosestPoint(self.bounds.center);
            Vector3 normal = self.bounds.center - point;
            return new Collision
            {
                contacts = new[] { new ContactPoint { point = point, normal = normal.magnitude > 0 ? normal / normal.magnitude : Vector3.zero } }
            };
        }
    }
}
