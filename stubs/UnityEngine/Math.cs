// Stand-in for the Unity engine (not Unity's code): its vector, rotation and number types, with
// only the members that the game's scripts, the host and the stand-in itself use.
using System;

namespace UnityEngine {

	public struct Vector2 {
		public float x, y;

		public Vector2 (float x, float y) { this.x = x; this.y = y; }

		public static Vector2 up { get { return new Vector2(0, 1); } }

		public static Vector2 operator - (Vector2 a) { return new Vector2(-a.x, -a.y); }
		public static Vector2 operator * (Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
		public static implicit operator Vector2 (Vector3 v) { return new Vector2(v.x, v.y); }
		public static implicit operator Vector3 (Vector2 v) { return new Vector3(v.x, v.y, 0); }

		/// <summary>Steps from current toward target by at most maxDistanceDelta, landing on it.</summary>
		public static Vector2 MoveTowards (Vector2 current, Vector2 target, float maxDistanceDelta) {
			float dx = target.x - current.x, dy = target.y - current.y;
			float distance = (float)Math.Sqrt(dx * dx + dy * dy);
			if (distance <= maxDistanceDelta || distance == 0)
				return target;
			return new Vector2(current.x + dx / distance * maxDistanceDelta, current.y + dy / distance * maxDistanceDelta);
		}

		public override string ToString () { return string.Format(Mathf.culture, "({0:0.##}, {1:0.##})", x, y); }
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this * (1 / m) : new Vector3(); } }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		// Equal when closer than 1e-5, as in Unity.
		public static bool operator == (Vector3 a, Vector3 b) { Vector3 d = a - b; return d.x * d.x + d.y * d.y + d.z * d.z < 1e-10f; }
		public static bool operator != (Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals (object other) { return other is Vector3 && this == (Vector3)other; }
		public override int GetHashCode () { return x.GetHashCode() ^ y.GetHashCode() << 2 ^ z.GetHashCode() >> 2; }

		public override string ToString () { return string.Format(Mathf.culture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z); }
	}

	public struct Quaternion {
		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		/// <summary>A turn of angle degrees about axis.</summary>
		public static Quaternion AngleAxis (float angle, Vector3 axis) {
			Vector3 n = axis.normalized;
			double half = angle * Mathf.Deg2Rad / 2;
			float s = (float)Math.Sin(half);
			return new Quaternion(n.x * s, n.y * s, n.z * s, (float)Math.Cos(half));
		}

		/// <summary>Turns from a toward b by the fraction t, clamped to 0..1, along the shorter way.</summary>
		public static Quaternion Slerp (Quaternion a, Quaternion b, float t) {
			t = Mathf.Clamp(t, 0, 1);
			float dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
			if (dot < 0) { dot = -dot; b = new Quaternion(-b.x, -b.y, -b.z, -b.w); }
			double wa = 1 - t, wb = t;
			if (dot < 0.9995f) {
				double theta = Math.Acos(dot), sin = Math.Sin(theta);
				wa = Math.Sin((1 - t) * theta) / sin;
				wb = Math.Sin(t * theta) / sin;
			}
			Quaternion q = new Quaternion((float)(wa * a.x + wb * b.x), (float)(wa * a.y + wb * b.y), (float)(wa * a.z + wb * b.z), (float)(wa * a.w + wb * b.w));
			float m = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return new Quaternion(q.x / m, q.y / m, q.z / m, q.w / m);
		}

		internal static Quaternion Inverse (Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

		public static Quaternion operator * (Quaternion a, Quaternion b) {
			return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator * (Quaternion q, Vector3 v) {
			// v + 2w(u x v) + 2u x (u x v), with u the vector part.
			Vector3 u = new Vector3(q.x, q.y, q.z);
			Vector3 t = Cross(u, v) * 2;
			return v + t * q.w + Cross(u, t);
		}

		static Vector3 Cross (Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
	}

	public struct Color {
		public float r, g, b, a;

		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color green { get { return new Color(0, 1, 0, 1); } }
		public static Color red { get { return new Color(1, 0, 0, 1); } }
		public static Color white { get { return new Color(1, 1, 1, 1); } }
	}

	public static class Mathf {
		public const float Deg2Rad = (float)(Math.PI / 180);
		public const float Rad2Deg = (float)(180 / Math.PI);
		internal static readonly System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.InvariantCulture;

		public static float Clamp (float value, float min, float max) { return value < min ? min : value > max ? max : value; }
		public static int RoundToInt (float f) { return (int)Math.Round(f); }
		public static float Atan2 (float y, float x) { return (float)Math.Atan2(y, x); }
	}

	/// <summary>Seeded once, so a session or test run plays the same way each time.</summary>
	public static class Random {
		/// <summary>
		/// Unlike Unity, whose generator starts from a different seed on each run, this one always
		/// starts from 1.
		/// </summary>
		static readonly System.Random generator = new System.Random(1);

		/// <summary>An int from min up to, not including, max.</summary>
		public static int Range (int min, int max) { return max > min ? generator.Next(min, max) : min; }
		/// <summary>
		/// This never returns max, because NextDouble stays below 1. Unity's float Range includes
		/// max.
		/// </summary>
		public static float Range (float min, float max) { return min + (float)generator.NextDouble() * (max - min); }
		/// <summary>
		/// This stays below 1, while Unity's Random.value can be exactly 1.
		/// </summary>
		public static float value { get { return (float)generator.NextDouble(); } }
	}
}
