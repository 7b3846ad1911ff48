// Stand-in for the Unity engine: sprites, renderers, box colliders, point raycasts and a little
// 2D physics (gravity, forces over one 0.02 s step, landing on colliders, collision messages).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public float pixelsPerUnit { get; private set; }
        public Bounds bounds { get { return new Bounds(Vector3.zero, rect.size / pixelsPerUnit); } }
        /// <summary>
        /// The pivot is ignored, so bounds is always centred on the origin; in Unity the pivot
        /// shifts the sprite's bounds.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
        {
            return new Sprite { texture = texture, rect = rect, pixelsPerUnit = pixelsPerUnit };
        }
    }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder, sortingLayerID;
        Material material_;
        public Material material { get { return material_ ?? (material_ = new Material()); } set { material_ = value; } }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        /// <summary>The sprite's size times the world scale, centred on the object.</summary>
        public Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale, size = sprite ? sprite.bounds.size : Vector3.zero;
                return new Bounds(transform.position, new Vector3(size.x * Mathf.Abs(s.x), size.y * Mathf.Abs(s.y), 0));
            }
        }
    }

    public class LineRenderer : Renderer
    {
        Vector3[] positions = new Vector3[2];
        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
        public Vector3 GetPosition(int index) { return positions[index]; }
    }

    public class Collider2D : Behaviour
    {
        public Vector2 offset;
        public Vector2 size = new Vector2(1, 1);
        public Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Bounds(transform.position + Vector3.Scale(offset, s), new Vector3(size.x * Mathf.Abs(s.x), size.y * Mathf.Abs(s.y), 0));
            }
        }
        internal bool Contains(Vector2 p)
        {
            Bounds b = bounds;
            return p.x >= b.min.x && p.x <= b.max.x && p.y >= b.min.y && p.y <= b.max.y;
        }
    }

    /// <summary>Axis aligned; sized from the sprite when added beside a SpriteRenderer.</summary>
    public class BoxCollider2D : Collider2D
    {
        internal override void OnAdded()
        {
            SpriteRenderer r = GetComponent<SpriteRenderer>();
            if (r != null && r.sprite) size = r.sprite.bounds.size;
        }
    }

    public class Collision2D
    {
        public Collider2D collider;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1f, gravityScale = 1f;
        internal List<Collider2D> contacts = new List<Collider2D>();
        /// <summary>
        /// Velocity changes at once by force/mass times a fixed 0.02 s, whereas Unity applies the
        /// force during its next physics step with Time.fixedDeltaTime.
        /// </summary>
        public void AddForce(Vector2 force) { velocity += force / mass * 0.02f; }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Transform transform { get { return collider ? collider.transform : null; } }
        public static implicit operator bool(RaycastHit2D hit) { return hit.collider; }
    }

    public static class Physics2D
    {
        public const int DefaultRaycastLayers = -5;
        public static Vector2 gravity = new Vector2(0, -9.81f);

        static IEnumerable<Collider2D> Colliders()
        {
            return Host.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider2D>()).Where(c => c.enabled);
        }

        /// <summary>A zero direction is a point test: every enabled collider of an active object holding the origin.</summary>
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            // Direction, distance and layerMask are ignored, so every call is a point test at
            // origin, unlike Unity, which casts along the direction and filters by layer.
            return Colliders().Where(c => c.Contains(origin)).Select(c => new RaycastHit2D { collider = c }).ToArray();
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            return RaycastAll(origin, direction, distance, layerMask).FirstOrDefault();
        }

        internal static void Step(float dt)
        {
            foreach (Rigidbody2D body in Host.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Rigidbody2D>()).ToArray())
            {
                body.velocity += gravity * body.gravityScale * dt;
                Collider2D own = body.GetComponent<Collider2D>();
                float bottom = own ? own.bounds.min.y : 0;
                body.transform.position += (Vector3)(body.velocity * dt);
                if (!own) continue;
                var touching = new List<Collider2D>();
                foreach (Collider2D other in Colliders().Where(c => c.gameObject != body.gameObject).ToArray())
                {
                    Bounds a = own.bounds, b = other.bounds;
                    // Only a body coming down onto another collider's top face is resolved;
                    // sideways and upward overlaps pass through, unlike Unity's collision solving.
                    if (a.min.x >= b.max.x || a.max.x <= b.min.x || body.velocity.y > 0 || bottom < b.max.y - 0.01f || a.min.y > b.max.y) continue;
                    body.transform.position += new Vector3(0, b.max.y - a.min.y, 0);
                    body.velocity = new Vector2(body.velocity.x, 0);
                    touching.Add(other);
                }
                foreach (Collider2D other in touching.Where(c => !body.contacts.Contains(c)))
                {
                    body.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { collider = other });
                    other.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { collider = own });
                }
                body.contacts = touching;
            }
        }
    }
}
