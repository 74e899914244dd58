// Stand-in for UnityEngine's math types, with Unity's conventions and only the members called:
// Vector2, Vector3, Quaternion, Mathf, Bounds, Color and LayerMask.
using System;

namespace UnityEngine {
  public struct Vector2 {
    public float x, y;

    public Vector2(float x, float y) {
      this.x = x;
      this.y = y;
    }

    public static implicit operator Vector2(Vector3 v) {
      return new Vector2(v.x, v.y);
    }
  }

  public struct Vector3 {
    public float x, y, z;

    public Vector3(float x, float y, float z) {
      this.x = x;
      this.y = y;
      this.z = z;
    }

    public static Vector3 zero  => new Vector3(0, 0, 0);
    public static Vector3 right => new Vector3(1, 0, 0);
    public static Vector3 back  => new Vector3(0, 0, -1);

    public float magnitude => MathF.Sqrt(Dot(this, this));

    // A vector too short to have a direction normalizes to zero.
    public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);

    public static float Dot(Vector3 a, Vector3 b) {
      return a.x * b.x + a.y * b.y + a.z * b.z;
    }

    public static Vector3 Cross(Vector3 a, Vector3 b) {
      return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
    }

    public static float Distance(Vector3 a, Vector3 b) {
      return (a - b).magnitude;
    }

    public static float Angle(Vector3 from, Vector3 to) {
      var length = MathF.Sqrt(Dot(from, from) * Dot(to, to));
      if (length < 1e-15f) return 0;
      return MathF.Acos(Mathf.Clamp(Dot(from, to) / length, -1, 1)) * Mathf.Rad2Deg;
    }

    // Negative where the turn from "from" to "to" runs against the axis.
    public static float SignedAngle(Vector3 from, Vector3 to, Vector3 axis) {
      return Dot(axis, Cross(from, to)) < 0 ? -Angle(from, to) : Angle(from, to);
    }
  }

  public struct Quaternion {
    public float x, y, z, w;

    public Quaternion(float x, float y, float z, float w) {
      this.x = x;
      this.y = y;
      this.z = z;
      this.w = w;
    }

    public static Quaternion identity => new Quaternion(0, 0, 0, 1);

    // Degrees in Unity's order: z first, then x, then y.
    public static Quaternion Euler(Vector3 euler) {
      return AngleAxis(euler.y, 0, 1, 0) * AngleAxis(euler.x, 1, 0, 0) * AngleAxis(euler.z, 0, 0, 1);
    }

    static Quaternion AngleAxis(float degrees, float ax, float ay, float az) {
      var half = degrees * Mathf.Deg2Rad / 2;
      return new Quaternion(ax * MathF.Sin(half), ay * MathF.Sin(half), az * MathF.Sin(half), MathF.Cos(half));
    }

    // Each angle in 0..360, read back in the order Euler builds.
    public Vector3 eulerAngles =>
      new Vector3(Degrees(MathF.Asin(Mathf.Clamp(2 * (w * x - y * z), -1, 1))),
                  Degrees(MathF.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y))),
                  Degrees(MathF.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z))));

    static float Degrees(float radians) {
      var degrees = radians * Mathf.Rad2Deg % 360;
      return degrees < 0 ? degrees + 360 : degrees;
    }

    public static Quaternion operator *(Quaternion a, Quaternion b) {
      return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
                            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
                            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
    }

    public static Vector3 operator *(Quaternion q, Vector3 v) {
      var axis = new Vector3(q.x, q.y, q.z);
      var t    = Vector3.Cross(axis, v) * 2;
      return v + t * q.w + Vector3.Cross(axis, t);
    }

    // Unity compares rotations by their dot product.
    public static bool operator ==(Quaternion a, Quaternion b) => Dot(a, b) > 1 - 1e-6f;
    public static bool operator !=(Quaternion a, Quaternion b) => !(a == b);

    public override bool Equals(object other) {
      return other is Quaternion q && this == q;
    }

    public override int GetHashCode() {
      return HashCode.Combine(x, y, z, w);
    }

    public static Quaternion Inverse(Quaternion q) {
      return new Quaternion(-q.x, -q.y, -q.z, q.w);
    }

    static float Dot(Quaternion a, Quaternion b) {
      return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
    }

    public static float Angle(Quaternion a, Quaternion b) {
      var dot = MathF.Min(MathF.Abs(Dot(a, b)), 1);
      return dot > 1 - 1e-6f ? 0 : MathF.Acos(dot) * 2 * Mathf.Rad2Deg;
    }

    // Turns by at most maxDegreesDelta along the shorter arc, landing exactly on "to".
    public static Quaternion RotateTowards(Quaternion from, Quaternion to, float maxDegreesDelta) {
      var angle = Angle(from, to);
      if (angle <= maxDegreesDelta) return to;
      if (Dot(from, to) < 0) to = new Quaternion(-to.x, -to.y, -to.z, -to.w);
      var theta = angle * Mathf.Deg2Rad / 2;
      var t     = maxDegreesDelta / angle;
      var a     = MathF.Sin((1 - t) * theta) / MathF.Sin(theta);
      var b     = MathF.Sin(t * theta) / MathF.Sin(theta);
      return new Quaternion(from.x * a + to.x * b, from.y * a + to.y * b, from.z * a + to.z * b, from.w * a + to.w * b);
    }

    // Looks along forward with the world's up as up.
    public static Quaternion LookRotation(Vector3 forward) {
      // A zero forward normalizes to zero and gives the identity rotation silently in this stub,
      // where Unity returns identity but also logs that the look rotation viewing vector is zero.
      var f = forward.normalized;
      return Euler(new Vector3(-MathF.Asin(f.y) * Mathf.Rad2Deg, MathF.Atan2(f.x, f.z) * Mathf.Rad2Deg, 0));
    }
  }

  public static class Mathf {
    public const float Deg2Rad = MathF.PI / 180;
    public const float Rad2Deg = 180 / MathF.PI;

    public static float Clamp(float value, float min, float max) {
      return value < min ? min : value > max ? max : value;
    }
  }

  public struct Bounds {
    public Vector3 center, size;

    public Bounds(Vector3 center, Vector3 size) {
      this.center = center;
      this.size   = size;
    }

    public Vector3 min => center - size / 2;
    public Vector3 max => center + size / 2;
  }

  public struct Color {
    public float r, g, b, a;

    public Color(float r, float g, float b, float a) {
      this.r = r;
      this.g = g;
      this.b = b;
      this.a = a;
    }

    public static Color white => new Color(1, 1, 1, 1);
  }

  public struct LayerMask {
    int mask;

    public static implicit operator int(LayerMask layerMask) => layerMask.mask;
    public static implicit operator LayerMask(int mask) => new LayerMask { mask = mask };
  }
}
