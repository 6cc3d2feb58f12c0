/*
 * Plain stand-in for the Unity engine: the math types that the scripts use.
 */
using System;

namespace UnityEngine {

public struct Vector2 {
	public float x, y;
	public Vector2(float x, float y) { this.x = x; this.y = y; }
	public static Vector2 zero { get { return new Vector2(0, 0); } }
	public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
	public static float Distance(Vector2 a, Vector2 b) { return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y)); }
	public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
	public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
	public override string ToString() { return string.Format("({0:0.0}, {1:0.0})", x, y); }
}

public struct Vector3 {
	public float x, y, z;
	public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
	public static Vector3 up { get { return new Vector3(0, 1, 0); } }
	public static Vector3 right { get { return new Vector3(1, 0, 0); } }
	public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
	public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
	public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }
	public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
	public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
	public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
	public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
	public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
	public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
	public override string ToString() { return string.Format("({0:0.0}, {1:0.0}, {2:0.0})", x + 0f, y + 0f, z + 0f); }
}

public struct Quaternion {
	public float x, y, z, w;
	public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
	public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

	static Quaternion Axis(Vector3 axis, float degrees) {
		double half = degrees * Math.PI / 360.0;
		float s = (float)Math.Sin(half);
		return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(half));
	}

	// Unity's order: z first, then x, then y.
	public static Quaternion Euler(float x, float y, float z) {
		return Axis(Vector3.up, y) * Axis(Vector3.right, x) * Axis(Vector3.forward, z);
	}

	public Vector3 eulerAngles {
		get {
			Vector3 f = this * Vector3.forward, u = this * Vector3.up, r = this * Vector3.right;
			double pitch = Math.Asin(Math.Max(-1, Math.Min(1, -f.y)));
			double yaw, roll;
			if (Math.Abs(f.y) < 0.9999) {
				yaw = Math.Atan2(f.x, f.z);
				roll = Math.Atan2(r.y, u.y);
			} else {
				// Looking straight up or down: the roll folds into the yaw.
				yaw = Math.Atan2(-r.z, r.x);
				roll = 0;
			}
			return new Vector3(Degrees(pitch), Degrees(yaw), Degrees(roll));
		}
	}

	static float Degrees(double radians) {
		double d = radians * 180.0 / Math.PI % 360.0;
		if (d < 0) d += 360.0;
		return Math.Abs(d - 360.0) < 1e-3 ? 0f : (float)d;
	}

	internal static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

	public static Quaternion operator *(Quaternion a, Quaternion b) {
		return new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
	}

	public static Vector3 operator *(Quaternion q, Vector3 v) {
		Vector3 u = new Vector3(q.x, q.y, q.z);
		Vector3 t = Cross(u, v) * 2f;
		return v + t * q.w + Cross(u, t);
	}

	static Vector3 Cross(Vector3 a, Vector3 b) {
		return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
	}
}

public struct Color {
	public float r, g, b, a;
	public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	public Color(float r, float g, float b) : this(r, g, b, 1) { }
	public static Color white { get { return new Color(1, 1, 1); } }
	public static Color yellow { get { return new Color(1, 0.92f, 0.016f); } }
	public static Color green { get { return new Color(0, 1, 0); } }
	public static Color cyan { get { return new Color(0, 1, 1); } }
	public static Color blue { get { return new Color(0, 0, 1); } }
	public static Color red { get { return new Color(1, 0, 0); } }

	public static Color Lerp(Color a, Color b, float t) {
		t = Mathf.Clamp01(t);
		return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
	}

	public override string ToString() { return string.Format("RGBA({0:0.00}, {1:0.00}, {2:0.00}, {3:0.00})", r, g, b, a); }
}

public struct Rect {
	public float x, y, width, height;
	public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	public Rect(Rect source) : this(source.x, source.y, source.width, source.height) { }
	public bool Contains(Vector2 point) {
		return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
	}
	public override string ToString() { return string.Format("({0:0}, {1:0}, {2:0}, {3:0})", x, y, width, height); }
}

public static class Mathf {
	public static float Abs(float f) { return Math.Abs(f); }
	public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
	public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
	public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
	public static float Clamp01(float value) { return Clamp(value, 0, 1); }
}

public static class Random {
	static System.Random generator = new System.Random();

	/// <summary>
	/// System.Random.NextDouble never returns 1, so this value lies in [0, 1), while Unity's
	/// Random.value can also return 1.
	/// </summary>
	public static float value { get { return (float)generator.NextDouble(); } }

	/// <summary>
	/// Because value stays below 1, the result almost never reaches max, while Unity's float Range
	/// can return max itself.
	/// </summary>
	public static float Range(float min, float max) { return min + (max - min) * value; }

	// A uniformly distributed rotation.
	public static Quaternion rotation {
		get {
			double u1 = generator.NextDouble(), u2 = generator.NextDouble() * 2 * Math.PI, u3 = generator.NextDouble() * 2 * Math.PI;
			double a = Math.Sqrt(1 - u1), b = Math.Sqrt(u1);
			return new Quaternion((float)(a * Math.Sin(u2)), (float)(a * Math.Cos(u2)), (float)(b * Math.Sin(u3)), (float)(b * Math.Cos(u3)));
		}
	}
}
}
