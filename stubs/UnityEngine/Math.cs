/*
 * Engine stand-in (not the engine): the value types the scripts use — vectors, Quaternion (which
 * here simply holds Euler angles), Color, Rect, Mathf and Random — with Unity's names.
 */
using System;

namespace UnityEngine {

	public struct Vector2 {
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public static Vector2 operator + (Vector2 a, Vector2 b) { return new Vector2 (a.x + b.x, a.y + b.y); }
		public static Vector2 operator - (Vector2 a, Vector2 b) { return new Vector2 (a.x - b.x, a.y - b.y); }
		public static Vector2 operator * (Vector2 a, float d) { return new Vector2 (a.x * d, a.y * d); }
		public static bool operator == (Vector2 a, Vector2 b) { return (a - b).sqrMagnitude < 1e-10f; }
		public static bool operator != (Vector2 a, Vector2 b) { return !(a == b); }
		public float sqrMagnitude { get { return x * x + y * y; } }
		public static implicit operator Vector3 (Vector2 v) { return new Vector3 (v.x, v.y, 0); }
		public static implicit operator Vector2 (Vector3 v) { return new Vector2 (v.x, v.y); }
		public override bool Equals (object o) { return o is Vector2 && this == (Vector2)o; }
		public override int GetHashCode () { return x.GetHashCode () ^ y.GetHashCode () << 2; }
		public override string ToString () { return string.Format ("({0:F1}, {1:F1})", x, y); }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public Vector3 (float x, float y) { this.x = x; this.y = y; this.z = 0; }
		public static Vector3 zero { get { return new Vector3 (0, 0, 0); } }
		public static Vector3 one { get { return new Vector3 (1, 1, 1); } }
		public static Vector3 forward { get { return new Vector3 (0, 0, 1); } }
		public static Vector3 back { get { return new Vector3 (0, 0, -1); } }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator - (Vector3 a) { return new Vector3 (-a.x, -a.y, -a.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator * (float d, Vector3 a) { return a * d; }
		public static Vector3 operator / (Vector3 a, float d) { return new Vector3 (a.x / d, a.y / d, a.z / d); }
		public static bool operator == (Vector3 a, Vector3 b) { return (a - b).sqrMagnitude < 1e-10f; }
		public static bool operator != (Vector3 a, Vector3 b) { return !(a == b); }
		public float sqrMagnitude { get { return x * x + y * y + z * z; } }
		public static float Distance (Vector3 a, Vector3 b) { return (float)Math.Sqrt ((a - b).sqrMagnitude); }
		public static Vector3 Scale (Vector3 a, Vector3 b) { return new Vector3 (a.x * b.x, a.y * b.y, a.z * b.z); }

		/// <summary>Critically damped spring towards target, as Unity's SmoothDamp.</summary>
		public static Vector3 SmoothDamp (Vector3 current, Vector3 target, ref Vector3 currentVelocity, float smoothTime) {
			smoothTime = Math.Max (0.0001f, smoothTime);
			float omega = 2f / smoothTime, dt = Time.deltaTime;
			float xo = omega * dt;
			float exp = 1f / (1f + xo + 0.48f * xo * xo + 0.235f * xo * xo * xo);
			Vector3 change = current - target;
			Vector3 temp = (currentVelocity + change * omega) * dt;
			currentVelocity = (currentVelocity - temp * omega) * exp;
			// Unlike Unity's SmoothDamp, this takes no maxSpeed. It also has no step that snaps to
			// the target and zeroes the velocity when the result would pass it, so a large
			// deltaTime can overshoot here.
			return target + (change + temp) * exp;
		}

		public override bool Equals (object o) { return o is Vector3 && this == (Vector3)o; }
		public override int GetHashCode () { return x.GetHashCode () ^ y.GetHashCode () << 2 ^ z.GetHashCode () >> 2; }
		public override string ToString () { return string.Format ("({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	public struct Vector4 {
		public float x, y, z, w;
		public Vector4 (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Vector4 one { get { return new Vector4 (1, 1, 1, 1); } }
	}

	/// <summary>Holds Euler angles only: the stand-in never rotates vectors.</summary>
	public struct Quaternion {
		internal Vector3 euler;
		public static Quaternion identity { get { return new Quaternion (); } }
		public static Quaternion Euler (Vector3 e) { return new Quaternion { euler = e }; }
		public static Quaternion Euler (float x, float y, float z) { return Euler (new Vector3 (x, y, z)); }
		public Vector3 eulerAngles { get { return Normalized (euler); } set { euler = value; } }
		internal static float Normalize (float a) { a %= 360f; return a < 0 ? a + 360f : a; }
		internal static Vector3 Normalized (Vector3 e) { return new Vector3 (Normalize (e.x), Normalize (e.y), Normalize (e.z)); }
		/// <summary>
		/// Adds the stored angles componentwise. Unity composes true rotations, so the two agree
		/// only when both turn about the same single axis.
		/// </summary>
		public static Quaternion operator * (Quaternion a, Quaternion b) { return Euler (a.euler + b.euler); }
		/// <summary>
		/// Compares normalized angle triples, while Unity compares the rotations themselves. Two
		/// different triples for one rotation, such as (180, 0, 0) and (0, 180, 180), are therefore
		/// unequal here but equal in Unity.
		/// </summary>
		public static bool operator == (Quaternion a, Quaternion b) { return Normalized (a.euler) == Normalized (b.euler); }
		public static bool operator != (Quaternion a, Quaternion b) { return !(a == b); }
		public override bool Equals (object o) { return o is Quaternion && this == (Quaternion)o; }
		public override int GetHashCode () { return euler.GetHashCode (); }
	}

	public struct Color {
		public float r, g, b, a;
		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public Color (float r, float g, float b) : this (r, g, b, 1f) { }
		public static Color white { get { return new Color (1, 1, 1, 1); } }
		public static Color red { get { return new Color (1, 0, 0, 1); } }
		public static Color green { get { return new Color (0, 1, 0, 1); } }
		public static Color blue { get { return new Color (0, 0, 1, 1); } }
		public static implicit operator Color (Vector4 v) { return new Color (v.x, v.y, v.z, v.w); }
		public static implicit operator Vector4 (Color c) { return new Vector4 (c.r, c.g, c.b, c.a); }
		/// <summary>
		/// Exact float comparison, whereas Unity's Color == compares the colors as Vector4 with a
		/// small tolerance.
		/// </summary>
		public static bool operator == (Color x, Color y) { return x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a; }
		public static bool operator != (Color x, Color y) { return !(x == y); }
		public override bool Equals (object o) { return o is Color && this == (Color)o; }
		public override int GetHashCode () { return r.GetHashCode () ^ g.GetHashCode () ^ b.GetHashCode () ^ a.GetHashCode (); }
		public override string ToString () { return string.Format ("RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a); }
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public static bool operator == (Rect a, Rect b) { return a.x == b.x && a.y == b.y && a.width == b.width && a.height == b.height; }
		public static bool operator != (Rect a, Rect b) { return !(a == b); }
		public override bool Equals (object o) { return o is Rect && this == (Rect)o; }
		public override int GetHashCode () { return x.GetHashCode () ^ y.GetHashCode () ^ width.GetHashCode () ^ height.GetHashCode (); }
	}

	public static class Mathf {
		public static float Abs (float f) { return Math.Abs (f); }
		public static int Abs (int i) { return Math.Abs (i); }
		public static float Clamp01 (float v) { return v < 0 ? 0 : v > 1 ? 1 : v; }
		public static float Lerp (float a, float b, float t) { return a + (b - a) * Clamp01 (t); }
		public static float Pow (float f, float p) { return (float)Math.Pow (f, p); }
		public static int FloorToInt (float f) { return (int)Math.Floor (f); }
	}

	public static class Random {
		/// <summary>
		/// Seeded with 0, so every run draws the same sequence until InitState is called; Unity
		/// seeds its generator from an arbitrary value at startup.
		/// </summary>
		static System.Random _random = new System.Random (0);
		public static void InitState (int seed) { _random = new System.Random (seed); }
		/// <summary>Max excluded.</summary>
		public static int Range (int min, int max) { return max <= min ? min : _random.Next (min, max); }
		/// <summary>Max included.</summary>
		public static float Range (float min, float max) { return min + (float)_random.NextDouble () * (max - min); }
	}
}
