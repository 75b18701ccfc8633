// Stand-ins for Unity's colliders, rigid bodies and physics queries. Each fixed step a body of an
// active object moves by its velocity: a dynamic one first gains the gravity times its gravityScale
// and loses speed by its drag (a force changes the velocity as one step would), a kinematic one
// keeps its velocity, a static one stays. Nothing turns, and nothing collides: the queries look at
// the enabled colliders of active objects (a box or polygon holds a point when the point, taken
// into the collider's local space, lies inside it, seen along z), and contacts are reported by the
// host.
using System.Collections.Generic;
using StandIn;

namespace UnityEngine
{
    public enum ForceMode2D
    {
        Force,
        Impulse
    }

    public enum RigidbodyType2D
    {
        Dynamic,
        Kinematic,
        Static
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }

        public Vector2 offset { get; set; }

        internal virtual bool HoldsLocal(Vector2 local)
        {
            return false;
        }

        internal bool Holds(Vector3 world)
        {
            Vector3 local = transform.InverseTransformPoint(world);
            return HoldsLocal(new Vector2(local.x - offset.x, local.y - offset.y));
        }

        /// <summary>
        /// The first i from 0 to steps whose point start + advance * i (in the object's own units)
        /// the collider holds; -1 when it holds none.
        /// </summary>
        internal virtual int FirstHeld(Vector2 start, Vector2 advance, int steps)
        {
            for (int i = 0; i <= steps; i++)
            {
                if (HoldsLocal(start - offset + advance * i)) return i;
            }
            return -1;
        }

        /// <summary>
        /// The corners of the outline in the object's own units, before the offset.
        /// </summary>
        internal virtual Vector2[] Corners()
        {
            return new[] { Vector2.zero };
        }

        /// <summary>
        /// The lowest and the highest world corner of the box around the collider.
        /// </summary>
        internal (Vector3 min, Vector3 max) Extent()
        {
            Vector3 min = Vector3.one * float.MaxValue, max = -min;
            foreach (Vector2 corner in Corners())
            {
                Vector3 p = transform.TransformPoint(corner + offset);
                min = new Vector3(Mathf.Min(min.x, p.x), Mathf.Min(min.y, p.y), 0);
                max = new Vector3(Mathf.Max(max.x, p.x), Mathf.Max(max.y, p.y), 0);
            }
            return (min, max);
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;

        internal override bool HoldsLocal(Vector2 local)
        {
            return Mathf.Abs(local.x) <= size.x / 2 && Mathf.Abs(local.y) <= size.y / 2;
        }

        internal override Vector2[] Corners()
        {
            Vector2 half = size * 0.5f;
            return new[] { half, half * -1, new Vector2(half.x, -half.y), new Vector2(-half.x, half.y) };
        }

        /// <summary>
        /// Along each axis the points inside the box are a span of i: the first i in both spans.
        /// </summary>
        internal override int FirstHeld(Vector2 start, Vector2 advance, int steps)
        {
            float from = 0, to = steps;
            Span(start.x - offset.x, advance.x, size.x / 2, ref from, ref to);
            Span(start.y - offset.y, advance.y, size.y / 2, ref from, ref to);
            int first = Mathf.CeilToInt(from - 1e-4f);
            return first <= to + 1e-4f ? first : -1;
        }

        static void Span(float at, float step, float half, ref float from, ref float to)
        {
            if (step == 0)
            {
                if (Mathf.Abs(at) > half) to = -1;
                return;
            }
            float a = (-half - at) / step, b = (half - at) / step;
            from = Mathf.Max(from, Mathf.Min(a, b));
            to = Mathf.Min(to, Mathf.Max(a, b));
        }
    }

    public class PolygonCollider2D : Collider2D
    {
        /// <summary>
        /// The outline in local units; a unit square when none is given.
        /// </summary>
        public Vector2[] points { get; set; } =
        {
            new Vector2(-0.5f, -0.5f), new Vector2(0.5f, -0.5f), new Vector2(0.5f, 0.5f), new Vector2(-0.5f, 0.5f)
        };

        internal override bool HoldsLocal(Vector2 local)
        {
            bool inside = false;
            for (int i = 0, j = points.Length - 1; i < points.Length; j = i++)
            {
                Vector2 a = points[i], b = points[j];
                if ((a.y > local.y) != (b.y > local.y) && local.x < (b.x - a.x) * (local.y - a.y) / (b.y - a.y) + a.x) inside = !inside;
            }
            return inside;
        }

        internal override Vector2[] Corners()
        {
            return points;
        }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;

        internal virtual bool Holds(Vector3 world)
        {
            return false;
        }
    }

    /// <summary>
    /// A box around its center; as the game is seen along z, only x and y count.
    /// </summary>
    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }

        public Vector3 size { get; set; } = Vector3.one;

        internal override bool Holds(Vector3 world)
        {
            Vector3 local = transform.InverseTransformPoint(world) - center;
            return Mathf.Abs(local.x) <= size.x / 2 && Mathf.Abs(local.y) <= size.y / 2;
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }

        public float angularVelocity { get; set; }

        public float mass { get; set; } = 1f;

        public float drag { get; set; }

        public float gravityScale { get; set; } = 1f;

        public bool isKinematic
        {
            get { return bodyType == RigidbodyType2D.Kinematic; }
            set { bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; }
        }

        public RigidbodyType2D bodyType { get; set; }

        public Vector2 centerOfMass { get; set; }

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            float step = mode == ForceMode2D.Impulse ? 1 : Time.fixedDeltaTime;
            velocity += force * (step / mass);
        }

        public void AddTorque(float torque)
        {
            angularVelocity += torque * Time.fixedDeltaTime / mass;
        }

        /// <summary>
        /// One fixed step of Unity's 2D integration: gravity, then drag, then the move.
        /// </summary>
        internal void Step(float dt)
        {
            if (bodyType == RigidbodyType2D.Static) return;
            if (bodyType == RigidbodyType2D.Dynamic) velocity = (velocity + Physics2D.gravity * (gravityScale * dt)) * (1 / (1 + dt * drag));
            transform.position += (Vector3)(velocity * dt);
        }
    }

    public class Collision2D
    {
        internal Collider2D other;

        public GameObject gameObject
        {
            get { return other.gameObject; }
        }

        public Collider2D collider
        {
            get { return other; }
        }
    }

    public class Collision
    {
        internal Collider other;

        public GameObject gameObject
        {
            get { return other.gameObject; }
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; set; }

        public Vector2 point { get; set; }

        public static implicit operator bool(RaycastHit2D hit)
        {
            return hit.collider != null;
        }
    }

    public class Physics2D
    {
        const float ray_step = 0.05f, ray_reach = 100f;

        internal static readonly Vector2 gravity = new Vector2(0, -9.81f);

        /// <summary>
        /// Moves the bodies of active objects by one fixed step.
        /// </summary>
        internal static void Simulate(float dt)
        {
            foreach (GameObject go in Engine.objects)
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                {
                    if (c is Rigidbody2D body) body.Step(dt);
                }
            }
        }

        /// <summary>
        /// The layers a query takes when it is given none: all but "Ignore Raycast". As in Unity
        /// by default, queries meet triggers, and a ray or cast meets the colliders it starts in.
        /// </summary>
        internal const int default_layers = ~(1 << 2);

        /// <summary>
        /// The enabled colliders of active objects in the layers of the mask that hold the point
        /// (all of them without a point), the one nearest the camera (least z) first.
        /// </summary>
        internal static List<Collider2D> At(Vector3? point, int layerMask = ~0)
        {
            List<Collider2D> found = new List<Collider2D>();
            foreach (GameObject go in Engine.objects)
            {
                if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) continue;
                foreach (Component c in go.components)
                {
                    if (c is Collider2D collider && collider.enabled && (point == null || collider.Holds(new Vector3(point.Value.x, point.Value.y, go.transform.position.z)))) found.Add(collider);
                }
            }
            found.Sort((a, b) => a.transform.position.z.CompareTo(b.transform.position.z));
            return found;
        }

        public static Collider2D[] OverlapPointAll(Vector2 point, int layerMask = default_layers)
        {
            return At(point, layerMask).ToArray();
        }

        /// <summary>
        /// The first collider met going from the origin along the direction, walked in small
        /// steps; a zero direction tests the origin alone.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = ray_reach, int layerMask = default_layers)
        {
            float length = Mathf.Sqrt(direction.x * direction.x + direction.y * direction.y);
            Vector2 step = length > 0 ? direction * (ray_step / length) : Vector2.zero;
            int steps = length > 0 ? (int)(Mathf.Min(distance, ray_reach) / ray_step) : 0;
            // Each collider's own space is an affine map of the world: the ray's points there are
            // a start and a step. At the same step the collider nearer the camera is met first.
            RaycastHit2D hit = new RaycastHit2D();
            int nearest = steps + 1;
            foreach (Collider2D collider in At(null, layerMask))
            {
                float z = collider.transform.position.z;
                Vector3 start = collider.transform.InverseTransformPoint(new Vector3(origin.x, origin.y, z));
                Vector3 advance = collider.transform.InverseTransformPoint(new Vector3(origin.x + step.x, origin.y + step.y, z)) - start;
                int first = collider.FirstHeld(start, advance, nearest - 1);
                if (first < 0) continue;
                nearest = first;
                hit = new RaycastHit2D { collider = collider, point = origin + step * first };
            }
            return hit;
        }

        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask = default_layers)
        {
            return Raycast(start, end - start, Vector2.Distance(start, end), layerMask);
        }

        /// <summary>
        /// As Raycast, with the circle's edge counted: its middle and sixteen points around its
        /// edge at each step.
        /// </summary>
        public static RaycastHit2D CircleCast(Vector2 origin, float radius, Vector2 direction, float distance = ray_reach, int layerMask = default_layers)
        {
            Vector2[] around = new Vector2[17];
            for (int i = 1; i < around.Length; i++) around[i] = new Vector2(Mathf.Cos(i * Mathf.PI / 8), Mathf.Sin(i * Mathf.PI / 8)) * radius;
            RaycastHit2D best = new RaycastHit2D();
            float nearest = float.MaxValue;
            foreach (Vector2 offset in around)
            {
                RaycastHit2D hit = Raycast(origin + offset, direction, distance, layerMask);
                float far = hit ? Vector2.Distance(origin + offset, hit.point) : float.MaxValue;
                if (far < nearest)
                {
                    nearest = far;
                    best = hit;
                }
            }
            return best;
        }
    }

    public struct Ray
    {
        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction / Mathf.Sqrt(direction.x * direction.x + direction.y * direction.y + direction.z * direction.z);
        }

        public Vector3 origin { get; set; }

        public Vector3 direction { get; set; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; set; }

        public Vector3 point { get; set; }
    }

    public class Physics
    {
        /// <summary>
        /// The enabled 3D collider of an active object, in the layers of the mask, that the ray
        /// meets first; as the game is seen along z, a collider is met where the ray crosses its
        /// plane.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = Physics2D.default_layers)
        {
            hitInfo = new RaycastHit();
            float nearest = float.MaxValue;
            foreach (GameObject go in Engine.objects)
            {
                if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) continue;
                foreach (Component c in go.components)
                {
                    if (!(c is Collider collider) || !collider.enabled) continue;
                    float z = go.transform.position.z;
                    float along = ray.direction.z != 0 ? (z - ray.origin.z) / ray.direction.z : 0;
                    Vector3 point = ray.origin + ray.direction * along;
                    if (along < 0 || along > maxDistance || along >= nearest || !collider.Holds(point)) continue;
                    nearest = along;
                    hitInfo = new RaycastHit { collider = collider, point = point };
                }
            }
            return hitInfo.collider != null;
        }

        public static bool SphereCast(Ray ray, float radius, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            return Raycast(ray, out hitInfo, maxDistance, layerMask);
        }
    }
}
