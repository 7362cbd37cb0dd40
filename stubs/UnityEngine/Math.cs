// Stand-in for the Unity engine (UnityEngine): its math types, with the engine's semantics. Quaternion
// hands the work on to System.Numerics.
using System;
using System.Globalization;
using Numerics = System.Numerics;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);

        public static Vector2 Lerp(Vector2 a, Vector2 b, float t)
        {
            return a + (b - a) * Clamp.Zero1(t);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2})", x, y);
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            return a + (b - a) * Clamp.Zero1(t);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
        }
    }

    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        // Degrees; rotates about z, then x, then y.
        public static Quaternion Euler(float x, float y, float z)
        {
            return From(Numerics.Quaternion.CreateFromYawPitchRoll(y * Clamp.Deg2Rad, x * Clamp.Deg2Rad, z * Clamp.Deg2Rad));
        }

        public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
        {
            return From(Numerics.Quaternion.Lerp(a.ToNumerics(), b.ToNumerics(), Clamp.Zero1(t)));
        }

        public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
        {
            return SlerpUnclamped(a, b, Clamp.Zero1(t));
        }

        public static Quaternion SlerpUnclamped(Quaternion a, Quaternion b, float t)
        {
            return From(Numerics.Quaternion.Slerp(a.ToNumerics(), b.ToNumerics(), t));
        }

        // Degrees within 0..360, in the order Euler takes them.
        public Vector3 eulerAngles
        {
            get
            {
                float sinX = Math.Clamp(2f * (w * x - y * z), -1f, 1f);
                float angleX = MathF.Asin(sinX);
                float angleY;
                float angleZ;
                if (MathF.Abs(sinX) < 0.9999f)
                {
                    angleY = MathF.Atan2(2f * (x * z + w * y), 1f - 2f * (x * x + y * y));
                    angleZ = MathF.Atan2(2f * (x * y + w * z), 1f - 2f * (x * x + z * z));
                }
                else
                {
                    angleY = MathF.Atan2(-2f * (x * z - w * y), 1f - 2f * (y * y + z * z));
                    angleZ = 0f;
                }
                return new Vector3(Degrees(angleX), Degrees(angleY), Degrees(angleZ));
            }
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F5}, {1:F5}, {2:F5}, {3:F5})", x, y, z, w);
        }

        private static float Degrees(float radians)
        {
            float degrees = radians / Clamp.Deg2Rad % 360f;
            return degrees < 0f ? degrees + 360f : degrees;
        }

        private Numerics.Quaternion ToNumerics() => new Numerics.Quaternion(x, y, z, w);

        private static Quaternion From(Numerics.Quaternion q) => new Quaternion(q.X, q.Y, q.Z, q.W);
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
        }
    }

    /// <summary>
    /// Unity's LayerMask carries a layer bit mask through its value member; this one is empty and
    /// holds nothing.
    /// </summary>
    public struct LayerMask
    {
    }

    internal static class Clamp
    {
        public const float Deg2Rad = MathF.PI / 180f;

        public static float Zero1(float t) => Math.Clamp(t, 0f, 1f);
    }
}
