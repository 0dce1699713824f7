// Stand-in for the Unity engine: vectors, rotations, colours and the math helpers the game calls.
using System;

namespace UnityEngine
{
    /// <summary>
    /// A point or direction; == holds within 1e-5, as in the engine.
    /// </summary>
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0f, 0f, 0f);
        public static Vector3 up => new Vector3(0f, 1f, 0f);
        public static Vector3 forward => new Vector3(0f, 0f, 1f);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static bool operator ==(Vector3 a, Vector3 b) => (a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z) < 1e-10f;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp01(t);

        public override bool Equals(object other) => other is Vector3 v && this == v;
        public override int GetHashCode() => HashCode.Combine(x, y, z);
        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    /// <summary>
    /// A rotation; Euler angles turn about z, then x, then y, as in the engine.
    /// </summary>
    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity => new Quaternion(0f, 0f, 0f, 1f);

        public static Quaternion Euler(float x, float y, float z) => About(0f, 1f, 0f, y) * About(1f, 0f, 0f, x) * About(0f, 0f, 1f, z);
        public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0f) * Inverse(q);
            return new Vector3(r.x, r.y, r.z);
        }

        // Each angle within 0..360.
        public Vector3 eulerAngles => new Vector3(
            Degrees(MathF.Asin(Math.Clamp(2f * (w * x - y * z), -1f, 1f))),
            Degrees(MathF.Atan2(2f * (w * y + x * z), 1f - 2f * (x * x + y * y))),
            Degrees(MathF.Atan2(2f * (w * z + x * y), 1f - 2f * (x * x + z * z))));

        private static Quaternion About(float ax, float ay, float az, float degrees)
        {
            float s = MathF.Sin(degrees * MathF.PI / 360f);
            return new Quaternion(ax * s, ay * s, az * s, MathF.Cos(degrees * MathF.PI / 360f));
        }

        private static float Degrees(float radians) => (radians * 180f / MathF.PI + 360f) % 360f;
    }

    /// <summary>
    /// This stub's == compares the four floats exactly, as a record struct does, while Unity's
    /// Color == allows a small tolerance, so a colour that is nearly white counts as different
    /// here.
    /// </summary>
    public readonly record struct Color(float r, float g, float b, float a)
    {
        public static Color white => new Color(1f, 1f, 1f, 1f);
        public static Color gray => new Color(0.5f, 0.5f, 0.5f, 1f);
    }

    public static class Mathf
    {
        public static float Ceil(float f) => MathF.Ceiling(f);
        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
        public static float Clamp01(float value) => Math.Clamp(value, 0f, 1f);
        public static int Max(int a, int b) => Math.Max(a, b);
    }

    /// <summary>
    /// Random numbers: ints with an exclusive maximum, floats with an inclusive one.
    /// </summary>
    public static class Random
    {
        public static int Range(int min, int max) => System.Random.Shared.Next(min, max);
        public static float Range(float min, float max) => min + (float)System.Random.Shared.NextDouble() * (max - min);
    }
}
