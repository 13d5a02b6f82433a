// Stand-in for the Unity engine, not the engine: box colliders, bodies and rays, simply done.
namespace UnityEngine
{
    /// <summary>An axis-aligned box of the given size around its transform's position.</summary>
    public class Collider : Component
    {
        public Vector3 size = new Vector3(1, 1, 1);
        public bool isTrigger;

        internal Vector3 Half => size * 0.5f;
    }

    public class Collision
    {
        public GameObject gameObject { get; internal set; }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public bool isKinematic;
        public float mass = 1;
        public bool useGravity = true;

        /// <summary>The engine's default force mode at its 0.02 s physics step.</summary>
        public void AddForce(Vector3 force) => velocity = velocity + force * (0.02f / mass);
    }

    public static class Physics
    {
        /// <summary>The nearest collider in the scene that the ray enters within maxDistance; one that the
        /// ray starts inside is not hit.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
        {
            hit = new RaycastHit();
            foreach (var c in Engine.Colliders())
            {
                var start = ray.origin - c.transform.position;
                if (Entry(start, Vector3.zero, c.Half, 0, out _)) continue;
                if (Entry(start, ray.direction, c.Half, maxDistance, out float t))
                {
                    hit.collider = c;
                    maxDistance = t;
                }
            }
            return hit.collider;
        }

        /// <summary>Where the segment start + d·t, t in 0..tMax, first meets the box of the given half size
        /// around the origin, touching included.</summary>
        internal static bool Entry(Vector3 start, Vector3 d, Vector3 half, float tMax, out float t)
        {
            t = 0;
            for (int i = 0; i < 3; i++)
            {
                if (System.Math.Abs(d[i]) < 1e-9)
                {
                    if (System.Math.Abs(start[i]) > half[i]) return false;
                    continue;
                }
                float a = (-half[i] - start[i]) / d[i], b = (half[i] - start[i]) / d[i];
                if (a > b) (a, b) = (b, a);
                t = System.Math.Max(t, a);
                tMax = System.Math.Min(tMax, b);
                if (t > tMax) return false;
            }
            return true;
        }
    }
}
