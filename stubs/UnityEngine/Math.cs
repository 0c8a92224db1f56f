// A plain stand-in for the Unity engine (not the engine itself): the math types that the game's
// scripts and the example call, written from those callers.
using System;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 down { get { return new Vector3(0, -1, 0); } }
		public static Vector3 left { get { return new Vector3(-1, 0, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

		public float this[int i] { get { return i == 0 ? x : i == 1 ? y : z; } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
		public static Vector3 operator *(float f, Vector3 a) { return a * f; }
		public static Vector3 operator /(Vector3 a, float f) { return new Vector3(a.x / f, a.y / f, a.z / f); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }

		public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }

		public static Vector3 Cross(Vector3 a, Vector3 b) {
			return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}

		// A vector too short to have a direction normalizes to zero.
		public static Vector3 Normalize(Vector3 v) {
			float m = v.magnitude;
			return m > 1e-5f ? v / m : zero;
		}

		public static Vector3 ClampMagnitude(Vector3 v, float maxLength) {
			return v.magnitude > maxLength ? Normalize(v) * maxLength : v;
		}

		public override string ToString() { return string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z); }
	}

	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
	}

	public struct Quaternion {
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		public static Quaternion operator *(Quaternion a, Quaternion b) {
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v) {
			Vector3 u = new Vector3(q.x, q.y, q.z);
			Vector3 t = Vector3.Cross(u, v) * 2;
			return v + t * q.w + Vector3.Cross(u, t);
		}

		// q and -q turn alike, so both count as equal.
		public static bool operator ==(Quaternion a, Quaternion b) { return Math.Abs(Dot(a, b)) > 1 - 1e-6f; }
		public static bool operator !=(Quaternion a, Quaternion b) { return !(a == b); }
		public override bool Equals(object o) { return o is Quaternion && this == (Quaternion)o; }
		public override int GetHashCode() { return 0; }

		static float Dot(Quaternion a, Quaternion b) { return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w; }

		public static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

		public static Quaternion AngleAxis(float degrees, Vector3 axis) {
			Vector3 a = Vector3.Normalize(axis) * (float)Math.Sin(degrees * Mathf.Deg2Rad / 2);
			return new Quaternion(a.x, a.y, a.z, (float)Math.Cos(degrees * Mathf.Deg2Rad / 2));
		}

		// Turns about z, then x, then y.
		public static Quaternion Euler(float x, float y, float z) {
			return AngleAxis(y, Vector3.up) * AngleAxis(x, new Vector3(1, 0, 0)) * AngleAxis(z, Vector3.forward);
		}

		public static Quaternion Slerp(Quaternion a, Quaternion b, float t) {
			t = Mathf.Clamp01(t);
			float d = Dot(a, b);
			if (d < 0) {
				b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
				d = -d;
			}
			float wa = 1 - t, wb = t;
			if (d < 0.9995f) {
				double angle = Math.Acos(d), sin = Math.Sin(angle);
				wa = (float)(Math.Sin(wa * angle) / sin);
				wb = (float)(Math.Sin(wb * angle) / sin);
			}
			Quaternion q = new Quaternion(a.x * wa + b.x * wb, a.y * wa + b.y * wb, a.z * wa + b.z * wb, a.w * wa + b.w * wb);
			float n = (float)Math.Sqrt(Dot(q, q));
			return new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
		}

		// The turn that takes z to forward and keeps y as near to up as it can.
		public static Quaternion LookRotation(Vector3 forward) {
			Vector3 f = Vector3.Normalize(forward);
			Vector3 r = Vector3.Normalize(Vector3.Cross(Vector3.up, f));
			if (r.magnitude == 0) {
				r = new Vector3(1, 0, 0);
			}
			Vector3 u = Vector3.Cross(f, r);
			float trace = r.x + u.y + f.z;
			if (trace > 0) {
				float s = (float)Math.Sqrt(trace + 1) * 2;
				return new Quaternion((u.z - f.y) / s, (f.x - r.z) / s, (r.y - u.x) / s, s / 4);
			}
			if (r.x > u.y && r.x > f.z) {
				float s = (float)Math.Sqrt(1 + r.x - u.y - f.z) * 2;
				return new Quaternion(s / 4, (u.x + r.y) / s, (f.x + r.z) / s, (u.z - f.y) / s);
			}
			if (u.y > f.z) {
				float s = (float)Math.Sqrt(1 + u.y - r.x - f.z) * 2;
				return new Quaternion((u.x + r.y) / s, s / 4, (f.y + u.z) / s, (f.x - r.z) / s);
			}
			float k = (float)Math.Sqrt(1 + f.z - r.x - u.y) * 2;
			return new Quaternion((f.x + r.z) / k, (f.y + u.z) / k, k / 4, (r.y - u.x) / k);
		}
	}

	public static class Mathf {
		public const float Infinity = float.PositiveInfinity;
		public const float Deg2Rad = (float)(Math.PI / 180);

		public static float Abs(float f) { return Math.Abs(f); }
		public static float Clamp(float f, float min, float max) { return f < min ? min : f > max ? max : f; }
		public static float Clamp01(float f) { return Clamp(f, 0, 1); }
		// t is clamped to 0..1.
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
	}

	public static class Random {
		static readonly System.Random random_ = new System.Random(1);

		public static float Range(float min, float max) { return min + (float)random_.NextDouble() * (max - min); }
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color blue { get { return new Color(0, 0, 1, 1); } }
	}

	public struct Bounds {
		public Vector3 center, size;

		public Bounds(Vector3 center, Vector3 size) {
			this.center = center;
			this.size = size;
		}

		public Vector3 extents { get { return size / 2; } }
		public Vector3 min { get { return center - extents; } }
		public Vector3 max { get { return center + extents; } }

		public bool Intersects(Bounds o) {
			return min.x <= o.max.x && o.min.x <= max.x && min.y <= o.max.y && o.min.y <= max.y
				&& min.z <= o.max.z && o.min.z <= max.z;
		}
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}
}
