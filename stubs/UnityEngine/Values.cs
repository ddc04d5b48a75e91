// Stand-in for the Unity engine's value types and math helpers, as far as the scripts use them.
// System.Numerics does the rotation math.
using System;
using System.Globalization;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public static readonly Vector3 zero = new Vector3(0f, 0f, 0f);
		public static readonly Vector3 up = new Vector3(0f, 1f, 0f);

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

		// Equal when closer than 1e-5, as in the engine.
		public static bool operator ==(Vector3 a, Vector3 b) { var d = a - b; return d.x * d.x + d.y * d.y + d.z * d.z < 1e-10f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals(object other) { return other is Vector3 && this == (Vector3)other; }
		/// <summary>
		/// Every vector hashes to 0 here, while Unity hashes the components.
		/// </summary>
		public override int GetHashCode() { return 0; }

		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z); }

		internal System.Numerics.Vector3 N { get { return new System.Numerics.Vector3(x, y, z); } }
		internal static Vector3 From(System.Numerics.Vector3 v) { return new Vector3(v.X, v.Y, v.Z); }
	}

	public struct Quaternion
	{
		System.Numerics.Quaternion q;

		Quaternion(System.Numerics.Quaternion q) { this.q = q; }

		public static readonly Quaternion identity = new Quaternion(System.Numerics.Quaternion.Identity);

		/// <summary>z degrees around z, then x around x, then y around y.</summary>
		public static Quaternion Euler(Vector3 euler)
		{
			const float rad = (float)(Math.PI / 180.0);
			return new Quaternion(System.Numerics.Quaternion.CreateFromYawPitchRoll(euler.y * rad, euler.x * rad, euler.z * rad));
		}

		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			return new Quaternion(System.Numerics.Quaternion.CreateFromAxisAngle(System.Numerics.Vector3.Normalize(axis.N), angle * (float)(Math.PI / 180.0)));
		}

		public static Quaternion Inverse(Quaternion rotation) { return new Quaternion(System.Numerics.Quaternion.Inverse(rotation.q)); }

		public static Quaternion operator *(Quaternion a, Quaternion b) { return new Quaternion(a.q * b.q); }
		public static Vector3 operator *(Quaternion rotation, Vector3 point) { return Vector3.From(System.Numerics.Vector3.Transform(point.N, rotation.q)); }

		// Equal when they rotate alike, as in the engine.
		public static bool operator ==(Quaternion a, Quaternion b) { return Math.Abs(System.Numerics.Quaternion.Dot(a.q, b.q)) > 0.999999f; }
		/// <summary>
		/// The Abs in == above makes q and -q equal. Unity's check requires a positive dot product,
		/// so there the two signs of the same turn compare unequal.
		/// </summary>
		public static bool operator !=(Quaternion a, Quaternion b) { return !(a == b); }
		public override bool Equals(object other) { return other is Quaternion && this == (Quaternion)other; }
		public override int GetHashCode() { return 0; }

		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F3}, {1:F3}, {2:F3}, {3:F3})", q.X, q.Y, q.Z, q.W); }
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

		public void Set(float x, float y, float width, float height) { this = new Rect(x, y, width, height); }

		public float xMin { get { return x; } }
		public float xMax { get { return x + width; } }
		public float yMin { get { return y; } }
		public float yMax { get { return y + height; } }
	}

	public struct Bounds
	{
		public Vector3 center, size;

		public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }

		public bool Contains(Vector3 point)
		{
			return Math.Abs(point.x - center.x) <= size.x / 2f && Math.Abs(point.y - center.y) <= size.y / 2f && Math.Abs(point.z - center.z) <= size.z / 2f;
		}
	}

	public static class Mathf
	{
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Math.Clamp(t, 0f, 1f); }
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		/// <summary>
		/// NextDouble stays below 1, so max itself is never returned. Unity's float Range includes
		/// max.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
	}

	public enum Space { Self, World }

	public enum KeyCode { Escape = 27 }

	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight }
}
