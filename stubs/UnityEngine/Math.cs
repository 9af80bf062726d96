// Stand-in for the engine's math types: Vector2, Vector3, Quaternion (rotation about Z only),
// Color, Mathf and Random (seeded, so a run repeats).
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float p_x, float p_y)
        {
            x = p_x;
            y = p_y;
        }

        public static Vector2 zero { get { return new Vector2(0, 0); } }
        public float magnitude { get { return Mathf.Sqrt(x * x + y * y); } }
        /// <summary>
        /// Any positive length is normalized here and in Vector3, unlike Unity, which also returns
        /// zero for vectors too short to normalize.
        /// </summary>
        public Vector2 normalized { get { return magnitude > 0 ? this / magnitude : zero; } }

        public static Vector2 operator +(Vector2 p_a, Vector2 p_b) { return new Vector2(p_a.x + p_b.x, p_a.y + p_b.y); }
        public static Vector2 operator -(Vector2 p_a, Vector2 p_b) { return new Vector2(p_a.x - p_b.x, p_a.y - p_b.y); }
        public static Vector2 operator *(Vector2 p_a, float p_d) { return new Vector2(p_a.x * p_d, p_a.y * p_d); }
        public static Vector2 operator /(Vector2 p_a, float p_d) { return new Vector2(p_a.x / p_d, p_a.y / p_d); }
        /// <summary>
        /// Compares both components exactly, unlike Unity, whose Vector2 equality also returns true
        /// for vectors that are only approximately equal.
        /// </summary>
        public static bool operator ==(Vector2 p_a, Vector2 p_b) { return p_a.x == p_b.x && p_a.y == p_b.y; }
        public static bool operator !=(Vector2 p_a, Vector2 p_b) { return !(p_a == p_b); }
        public static implicit operator Vector3(Vector2 p_v) { return new Vector3(p_v.x, p_v.y, 0); }
        public static implicit operator Vector2(Vector3 p_v) { return new Vector2(p_v.x, p_v.y); }

        public override bool Equals(object p_other) { return p_other is Vector2 a_v && this == a_v; }
        public override int GetHashCode() { return HashCode.Combine(x, y); }
        public override string ToString() { return "(" + x.ToString("F2") + ", " + y.ToString("F2") + ")"; }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float p_x, float p_y, float p_z)
        {
            x = p_x;
            y = p_y;
            z = p_z;
        }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public float sqrMagnitude { get { return x * x + y * y + z * z; } }
        public float magnitude { get { return Mathf.Sqrt(sqrMagnitude); } }
        public Vector3 normalized { get { return magnitude > 0 ? this * (1 / magnitude) : zero; } }

        public static float Distance(Vector3 p_a, Vector3 p_b) { return (p_a - p_b).magnitude; }

        public static Vector3 operator +(Vector3 p_a, Vector3 p_b) { return new Vector3(p_a.x + p_b.x, p_a.y + p_b.y, p_a.z + p_b.z); }
        public static Vector3 operator -(Vector3 p_a, Vector3 p_b) { return new Vector3(p_a.x - p_b.x, p_a.y - p_b.y, p_a.z - p_b.z); }
        public static Vector3 operator -(Vector3 p_a) { return new Vector3(-p_a.x, -p_a.y, -p_a.z); }
        public static Vector3 operator *(Vector3 p_a, float p_d) { return new Vector3(p_a.x * p_d, p_a.y * p_d, p_a.z * p_d); }

        public override string ToString() { return "(" + x.ToString("F2") + ", " + y.ToString("F2") + ", " + z.ToString("F2") + ")"; }
    }

    public struct Quaternion
    {
        private float m_z;

        public static Quaternion identity { get { return new Quaternion(); } }
        public Vector3 eulerAngles { get { return new Vector3(0, 0, Mathf.Repeat(m_z, 360)); } }

        /// <summary>
        /// Only the Z angle is kept and the X and Y arguments are ignored, unlike Unity, whose
        /// Euler builds a full 3D rotation from all three.
        /// </summary>
        public static Quaternion Euler(float p_x, float p_y, float p_z)
        {
            return new Quaternion { m_z = p_z };
        }

        public static Quaternion Euler(Vector3 p_euler)
        {
            return Euler(p_euler.x, p_euler.y, p_euler.z);
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float p_r, float p_g, float p_b, float p_a = 1)
        {
            r = p_r;
            g = p_g;
            b = p_b;
            a = p_a;
        }

        public static Color red { get { return new Color(1, 0, 0); } }
        public static Color green { get { return new Color(0, 1, 0); } }
        public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f); } }
        public static Color white { get { return new Color(1, 1, 1); } }

        public static Color Lerp(Color p_a, Color p_b, float p_t)
        {
            p_t = Mathf.Clamp01(p_t);
            return new Color(p_a.r + (p_b.r - p_a.r) * p_t, p_a.g + (p_b.g - p_a.g) * p_t, p_a.b + (p_b.b - p_a.b) * p_t, p_a.a + (p_b.a - p_a.a) * p_t);
        }

        public override string ToString() { return "RGBA(" + r.ToString("F2") + ", " + g.ToString("F2") + ", " + b.ToString("F2") + ", " + a.ToString("F2") + ")"; }
    }

    public static class Mathf
    {
        public const float Rad2Deg = 57.29578f;
        public const float Deg2Rad = 0.017453292f;
        public const float Infinity = float.PositiveInfinity;

        public static float Sqrt(float p_f) { return (float)Math.Sqrt(p_f); }
        public static float Sin(float p_f) { return (float)Math.Sin(p_f); }
        public static float Cos(float p_f) { return (float)Math.Cos(p_f); }
        public static float Atan2(float p_y, float p_x) { return (float)Math.Atan2(p_y, p_x); }
        public static int Min(int p_a, int p_b) { return Math.Min(p_a, p_b); }
        public static int Max(int p_a, int p_b) { return Math.Max(p_a, p_b); }
        public static float Max(float p_a, float p_b) { return Math.Max(p_a, p_b); }
        public static int RoundToInt(float p_f) { return (int)Math.Round(p_f); }
        public static int Clamp(int p_value, int p_min, int p_max) { return p_value < p_min ? p_min : p_value > p_max ? p_max : p_value; }
        public static float Clamp(float p_value, float p_min, float p_max) { return p_value < p_min ? p_min : p_value > p_max ? p_max : p_value; }
        public static float Clamp01(float p_value) { return Clamp(p_value, 0, 1); }
        public static float Repeat(float p_t, float p_length) { return p_t - (float)Math.Floor(p_t / p_length) * p_length; }
        public static float PingPong(float p_t, float p_length) { return p_length - Math.Abs(Repeat(p_t, p_length * 2) - p_length); }
    }

    public static class Random
    {
        internal static System.Random s_random = new System.Random(1);

        /// <summary>
        /// The maximum is excluded.
        /// </summary>
        public static int Range(int p_min, int p_max)
        {
            return p_max > p_min ? p_min + s_random.Next(p_max - p_min) : p_min;
        }

        public static float Range(float p_min, float p_max)
        {
            // NextDouble stays below 1, so the maximum is never returned, unlike Unity's float
            // Range, which can return it.
            return p_min + (float)s_random.NextDouble() * (p_max - p_min);
        }
    }
}
