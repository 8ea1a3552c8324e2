// A plain stand-in of the engine's maths types (only the members the scripts, the start and the
// tests call), not the engine.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public static Vector2 zero => default;
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x; this.y = y; this.z = z;
        }

        public static Vector3 zero => default;
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public float magnitude => (float)Math.Sqrt(Dot(this, this));

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
        public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
        public static Vector3 operator /(Vector3 a, float f) => new Vector3(a.x / f, a.y / f, a.z / f);
        public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;

        public void Normalize()
        {
            float m = magnitude;
            this = m > 1e-5f ? this / m : zero;
        }

        public override string ToString() => FormattableString.Invariant($"({x:F1}, {y:F1}, {z:F1})");
    }

    public struct Vector4
    {
        public float x, y, z, w;

        public Vector4(float x, float y, float z, float w)
        {
            this.x = x; this.y = y; this.z = z; this.w = w;
        }

        public static implicit operator Vector4(Vector3 v) => new Vector4(v.x, v.y, v.z, 0);
        public static Vector4 operator *(Vector4 a, float f) => new Vector4(a.x * f, a.y * f, a.z * f, a.w * f);
        public static float Dot(Vector4 a, Vector4 b) => a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b)
        {
            this.r = r; this.g = g; this.b = b; a = 1;
        }
    }

    public struct Quaternion
    {
        System.Numerics.Quaternion q;

        public static Quaternion identity => new Quaternion { q = System.Numerics.Quaternion.Identity };
        internal Quaternion inverse => new Quaternion { q = System.Numerics.Quaternion.Conjugate(q) };

        static Quaternion AngleAxis(float degrees, float ax, float ay, float az) =>
            new Quaternion { q = System.Numerics.Quaternion.CreateFromAxisAngle(new System.Numerics.Vector3(ax, ay, az), degrees * Mathf.PI / 180) };

        // Turns about z, then x, then y.
        public static Quaternion Euler(float x, float y, float z) => AngleAxis(y, 0, 1, 0) * AngleAxis(x, 1, 0, 0) * AngleAxis(z, 0, 0, 1);
        public static Quaternion Euler(Vector3 e) => Euler(e.x, e.y, e.z);

        // Turns +z onto the direction with no roll, so world up stays up.
        public static Quaternion LookRotation(Vector3 forward)
        {
            forward.Normalize();
            if (forward.magnitude == 0) return identity;
            return Euler((float)(-Math.Asin(forward.y) * 180 / Math.PI), (float)(Math.Atan2(forward.x, forward.z) * 180 / Math.PI), 0);
        }

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion { q = a.q * b.q };

        public static Vector3 operator *(Quaternion r, Vector3 v)
        {
            System.Numerics.Vector3 t = System.Numerics.Vector3.Transform(new System.Numerics.Vector3(v.x, v.y, v.z), r.q);
            return new Vector3(t.X, t.Y, t.Z);
        }
    }

    public struct Matrix4x4
    {
        System.Numerics.Matrix4x4 m;

        // Column-major: index = row + 4 * column.
        public float this[int index]
        {
            get => m[index % 4, index / 4];
            set => m[index % 4, index / 4] = value;
        }

        public static Matrix4x4 identity => new Matrix4x4 { m = System.Numerics.Matrix4x4.Identity };

        public Matrix4x4 inverse
        {
            get
            {
                System.Numerics.Matrix4x4.Invert(m, out System.Numerics.Matrix4x4 i);
                return new Matrix4x4 { m = i };
            }
        }

        public static Vector4 operator *(Matrix4x4 a, Vector4 v)
        {
            float Row(int r) => a[r] * v.x + a[r + 4] * v.y + a[r + 8] * v.z + a[r + 12] * v.w;
            return new Vector4(Row(0), Row(1), Row(2), Row(3));
        }

        public Vector3 MultiplyPoint(Vector3 p)
        {
            Vector4 v = this * new Vector4(p.x, p.y, p.z, 1);
            return new Vector3(v.x / v.w, v.y / v.w, v.z / v.w);
        }

        public Vector3 MultiplyVector(Vector3 p)
        {
            Vector4 v = this * (Vector4)p;
            return new Vector3(v.x, v.y, v.z);
        }
    }

    public static class Mathf
    {
        public const float PI = (float)Math.PI;

        public static float Sign(float f) => f >= 0 ? 1 : -1;

        // A critically damped spring (stiffness from smoothTime) stepped exactly over Time.deltaTime.
        public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime)
        {
            // Unlike Unity, whose SmoothDamp approximates the exponential with a polynomial,
            // clamps smoothTime to a small minimum, takes an optional maximum speed and stops at
            // the target rather than passing it, this stub uses the exact exponential with none of
            // these guards, so a smoothTime of 0 divides by zero.
            float omega = 2 / smoothTime, dt = Time.deltaTime, offset = current - target;
            float decay = (float)Math.Exp(-omega * dt), k = (currentVelocity + omega * offset) * dt;
            currentVelocity = (currentVelocity - omega * k) * decay;
            return target + (offset + k) * decay;
        }
    }

    public struct Bounds
    {
        public Vector3 center, size;
        public Vector3 extents => size * 0.5f;
    }

    public struct Ray
    {
        public Vector3 origin, direction;
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Transform transform;
    }
}
