// Stand-in for the Unity engine (not the engine): a plain 2D physics step. Contacts are not
// detected here; the host delivers them as the physics engine would.
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1;
        public float gravityScale = 1;

        public void AddForce(Vector2 force) => velocity += force * (Time.fixedDeltaTime / mass);
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;

        public Bounds bounds => new Bounds(transform.position, transform.localScale);
    }

    public class Collision2D
    {
        public GameObject gameObject { get; }

        public Collision2D(GameObject other)
        {
            gameObject = other;
        }
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);

        static Collider2D[] Colliders()
            => Engine.Live().Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Collider2D>()).Where(c => c != null).ToArray();

        /// <summary>Active colliders on a layer in the mask whose bounds come within radius of point.</summary>
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask)
            => Colliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0 && Near(c.bounds, point, radius)).ToArray();

        static bool Near(Bounds b, Vector2 p, float radius)
        {
            float dx = System.Math.Max(0, System.Math.Max(b.min.x - p.x, p.x - b.max.x));
            float dy = System.Math.Max(0, System.Math.Max(b.min.y - p.y, p.y - b.max.y));
            return dx * dx + dy * dy <= radius * radius;
        }

        /// <summary>Gravity, then the move; a body that comes down onto a solid collider without a body rests on it.</summary>
        internal static void Step(float dt)
        {
            Collider2D[] solid = Colliders().Where(c => !c.isTrigger && c.GetComponent<Rigidbody2D>() == null).ToArray();
            foreach (Rigidbody2D rb in Engine.Live().Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Rigidbody2D>()).Where(r => r != null))
            {
                rb.velocity += gravity * (rb.gravityScale * dt);
                Transform t = rb.transform;
                Vector3 from = t.position;
                Vector3 to = from + (Vector3)(rb.velocity * dt);
                float half = t.localScale.y / 2;
                foreach (Collider2D c in solid)
                {
                    Bounds b = c.bounds;
                    if (rb.velocity.y <= 0 && from.y - half >= b.max.y - 1e-4f && to.y - half < b.max.y && to.x >= b.min.x && to.x <= b.max.x)
                    {
                        to.y = b.max.y + half;
                        rb.velocity = new Vector2(rb.velocity.x, 0);
                    }
                }
                t.position = to;
            }
        }
    }
}
