// Stand-in for the Unity engine, not the engine: Vector3, Quaternion, Mathf, Color, Rect, Ray and
// RaycastHit; the math is handed to System.Numerics.
using System.Globalization;
using N = System.Numerics;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        internal Vector3(N.Vector3 v) : this(v.X, v.Y, v.Z) { }

        internal N.Vector3 Numerics => new N.Vector3(x, y, z);

        internal float this[int axis] => axis == 0 ? x : axis == 1 ? y : z;

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.Numerics + b.Numerics);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.Numerics - b.Numerics);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.Numerics * d);

        public static float Distance(Vector3 a, Vector3 b) => N.Vector3.Distance(a.Numerics, b.Numerics);

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00}, {2:0.00})", x, y, z);
    }

    public struct Quaternion
    {
        internal N.Quaternion value;

        internal Quaternion(N.Quaternion value) { this.value = value; }

        public static Quaternion identity => new Quaternion(N.Quaternion.Identity);

        /// <summary>Degrees, applied in the engine's order: z, then x, then y.</summary>
        public static Quaternion Euler(float x, float y, float z)
        {
            const float rad = (float)(System.Math.PI / 180);
            return new Quaternion(N.Quaternion.CreateFromYawPitchRoll(y * rad, x * rad, z * rad));
        }

        internal Quaternion Inverse() => new Quaternion(N.Quaternion.Inverse(value));

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a.value * b.value);

        public static Vector3 operator *(Quaternion q, Vector3 v) => new Vector3(N.Vector3.Transform(v.Numerics, q.value));
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
    }

    public struct Color
    {
        /// <summary>
        /// Every named colour here is the default all-zero value, unlike Unity, where white is (1,
        /// 1, 1, 1) and green is (0, 1, 0, 1).
        /// </summary>
        public static Color white => new Color();
        public static Color green => new Color();
        public static Color blue => new Color();
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = new Vector3(N.Vector3.Normalize(direction.Numerics));
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
    }
}
