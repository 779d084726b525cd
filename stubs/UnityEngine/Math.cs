// Stand-in for Unity's math types: Vector2, Vector3, Quaternion, Mathf, Random, Rect, Color, Color32.
// Plain value types with Unity's conventions (degrees, left-handed Euler order Z, X, Y).
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }
		public Vector2 normalized {
			get { float m = magnitude; return m > 1e-5f ? new Vector2(x / m, y / m) : new Vector2(0, 0); }
		}
		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
		public static Vector2 operator /(Vector2 a, float d) { return new Vector2(a.x / d, a.y / d); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
	}

	/// <summary>
	/// No == is defined here, so comparing two vectors goes through ValueType.Equals, which is
	/// exact, unlike Unity's Vector3 ==, which treats vectors closer than about 1e-5 as equal.
	/// </summary>
	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public Vector3 normalized {
			get { float m = magnitude; return m > 1e-5f ? this / m : zero; }
		}
		public static Vector3 Cross(Vector3 a, Vector3 b)
		{
			return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}
		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			Vector3 d = target - current;
			float m = d.magnitude;
			if (m <= maxDistanceDelta || m == 0f) return target;
			return current + d / m * maxDistanceDelta;
		}
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			Vector3 n = axis.normalized;
			double h = angle * Math.PI / 360.0;
			float s = (float)Math.Sin(h);
			return new Quaternion(n.x * s, n.y * s, n.z * s, (float)Math.Cos(h));
		}

		// Unity applies z, then x, then y: q = qy * qx * qz.
		public static Quaternion Euler(float x, float y, float z)
		{
			return AngleAxis(y, new Vector3(0, 1, 0)) * AngleAxis(x, new Vector3(1, 0, 0)) * AngleAxis(z, new Vector3(0, 0, 1));
		}
		public static Quaternion Euler(Vector3 e) { return Euler(e.x, e.y, e.z); }

		// Turns z onto forward with y kept up: the pitch from the height, the yaw from x and z.
		public static Quaternion LookRotation(Vector3 forward)
		{
			if (forward.magnitude < 1e-5f) return identity;
			double pitch = -Math.Atan2(forward.y, Math.Sqrt(forward.x * forward.x + forward.z * forward.z));
			double yaw = Math.Atan2(forward.x, forward.z);
			return Euler(Deg(pitch), Deg(yaw), 0);
		}

		public Vector3 eulerAngles {
			get {
				double sx = 2.0 * (w * x - y * z);
				sx = Math.Max(-1.0, Math.Min(1.0, sx));
				double ex = Math.Asin(sx);
				double ey = Math.Atan2(2.0 * (w * y + x * z), 1.0 - 2.0 * (x * x + y * y));
				double ez = Math.Atan2(2.0 * (w * z + x * y), 1.0 - 2.0 * (x * x + z * z));
				return new Vector3(Deg(ex), Deg(ey), Deg(ez));
			}
		}
		static float Deg(double r)
		{
			double d = r * 180.0 / Math.PI;
			if (d < 0) d += 360.0;
			if (d >= 360.0) d -= 360.0;
			return (float)d;
		}

		public static Quaternion Inverse(Quaternion q)
		{
			float n = q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w;
			if (n == 0f) return identity;
			return new Quaternion(-q.x / n, -q.y / n, -q.z / n, q.w / n);
		}

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			// v + 2w(u x v) + 2u x (u x v), with u the vector part
			Vector3 u = new Vector3(q.x, q.y, q.z);
			Vector3 t = Vector3.Cross(u, v) * 2f;
			return v + t * q.w + Vector3.Cross(u, t);
		}
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public static float Abs(float f) { return Math.Abs(f); }
		public static int Abs(int i) { return Math.Abs(i); }
		public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
		public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
		public static float Clamp(float v, float min, float max) { return v < min ? min : (v > max ? max : v); }
		public static float Floor(float f) { return (float)Math.Floor(f); }
		public static float Max(float a, float b) { return a > b ? a : b; }
		public static float Min(float a, float b) { return a < b ? a : b; }
		public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
		// Unity rounds halves to even.
		public static float Round(float f) { return (float)Math.Round(f); }
		public static float PingPong(float t, float length)
		{
			float l2 = length * 2f;
			t = Clamp(t - Floor(t / l2) * l2, 0f, l2);
			return length - Abs(t - length);
		}
	}

	public static class Random
	{
		static System.Random rng = new System.Random();
		/// <summary>
		/// This seeds System.Random, so the same seed gives different numbers here than it gives in
		/// Unity.
		/// </summary>
		public static void InitState(int seed) { rng = new System.Random(seed); }
		// int: max exclusive; float: both ends inclusive
		public static int Range(int min, int max)
		{
			if (max <= min) return min;
			return rng.Next(min, max);
		}
		public static float Range(float min, float max) { return min + (max - min) * value; }
		public static float value { get { return (float)(rng.Next(0, 16777217) / 16777216.0); } }
		public static Vector2 insideUnitCircle {
			get {
				while (true) {
					Vector2 v = new Vector2(Range(-1f, 1f), Range(-1f, 1f));
					if (v.x * v.x + v.y * v.y <= 1f) return v;
				}
			}
		}
		public static Vector3 insideUnitSphere {
			get {
				while (true) {
					Vector3 v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
					if (v.x * v.x + v.y * v.y + v.z * v.z <= 1f) return v;
				}
			}
		}
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color(1, 1, 1, 1); } }
		public static Color Lerp(Color a, Color b, float t)
		{
			t = Mathf.Clamp(t, 0f, 1f);
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}
		public static implicit operator Color(Color32 c) { return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f); }
		public static implicit operator Color32(Color c)
		{
			return new Color32(ToByte(c.r), ToByte(c.g), ToByte(c.b), ToByte(c.a));
		}
		static byte ToByte(float f) { return (byte)Math.Round(Mathf.Clamp(f, 0f, 1f) * 255f); }
		public override string ToString() { return "RGBA(" + r.ToString("F3") + ", " + g.ToString("F3") + ", " + b.ToString("F3") + ", " + a.ToString("F3") + ")"; }
	}

	public struct Color32
	{
		public byte r, g, b, a;
		public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}
}
