// Stand-in for Unity's vector and rotation types, with the operations that the game's scripts use.
using System;

namespace UnityEngine;

public struct Vector2
{
    public float x, y;

    public Vector2(float x, float y) { this.x = x; this.y = y; }

    public static Vector2 zero => new Vector2(0f, 0f);

    public Vector2 normalized
    {
        get
        {
            float m = (float)Math.Sqrt(x * x + y * y);
            return m > 1e-5f ? new Vector2(x / m, y / m) : zero;
        }
    }

    public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
    public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
    /// <summary>
    /// Only vector times float is defined here; Unity's Vector2 also has float times vector,
    /// division by a float, and == with a small tolerance.
    /// </summary>
    public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);

    // declared here only: declared in both, a mixed a + b would be ambiguous
    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0f);
    public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
}

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

    public static Vector3 up => new Vector3(0f, 1f, 0f);
    public static Vector3 forward => new Vector3(0f, 0f, 1f);

    public Vector3 normalized
    {
        get
        {
            float m = (float)Math.Sqrt(x * x + y * y + z * z);
            return m > 1e-5f ? this * (1f / m) : new Vector3();
        }
    }

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    /// <summary>
    /// Likewise there is no float times vector, division, negation or == here, all of which Unity's
    /// Vector3 defines.
    /// </summary>
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

    public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
}

public struct Quaternion
{
    public float x, y, z, w;

    public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

    public static Quaternion identity => new Quaternion(0f, 0f, 0f, 1f);

    public static Quaternion AngleAxis(float angle, Vector3 axis)
    {
        float half = angle * Mathf.Deg2Rad / 2f;
        Vector3 a = axis.normalized * (float)Math.Sin(half);
        return new Quaternion(a.x, a.y, a.z, (float)Math.Cos(half));
    }

    // Unity's order: about z, then x, then y
    public static Quaternion Euler(float x, float y, float z) =>
        AngleAxis(y, Vector3.up) * AngleAxis(x, new Vector3(1f, 0f, 0f)) * AngleAxis(z, Vector3.forward);

    public static Quaternion RotateTowards(Quaternion from, Quaternion to, float maxDegreesDelta)
    {
        float dot = from.x * to.x + from.y * to.y + from.z * to.z + from.w * to.w;
        if (dot < 0f)
        {
            to = new Quaternion(-to.x, -to.y, -to.z, -to.w);
            dot = -dot;
        }
        float theta = (float)Math.Acos(Math.Min(dot, 1f)), angle = 2f * theta * Mathf.Rad2Deg;
        if (angle <= maxDegreesDelta) return to;
        float t = maxDegreesDelta / angle, sin = (float)Math.Sin(theta);
        float a = (float)Math.Sin((1f - t) * theta) / sin, b = (float)Math.Sin(t * theta) / sin;
        return new Quaternion(a * from.x + b * to.x, a * from.y + b * to.y, a * from.z + b * to.z, a * from.w + b * to.w);
    }

    public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
        a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
        a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
        a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
        a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

    public static Vector3 operator *(Quaternion q, Vector3 v)
    {
        Vector3 u = new Vector3(q.x, q.y, q.z), t = Cross(u, v) * 2f;
        return v + t * q.w + Cross(u, t);
    }

    static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
}
