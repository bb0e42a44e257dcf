// Stand-in for the Unity engine's value types and enums (Vector2/3, Quaternion, Color, Bounds, Ray,
// RaycastHit, Mathf, Random, Touch) with the real math the game's scripts rely on.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y) : this(x, y, 0) { }
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 left { get { return new Vector3(-1, 0, 0); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public static Vector3 back { get { return new Vector3(0, 0, -1); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return a * d; }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
		/// <summary>
		/// t is not clamped here, so t = 2 gives a + 2(b - a). Unity's Vector3.Lerp clamps t to
		/// 0..1.
		/// </summary>
		internal static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * t; }
		internal static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			float len = (float)Math.Sqrt(axis.x * axis.x + axis.y * axis.y + axis.z * axis.z);
			float half = angle * Mathf.Deg2Rad / 2, s = (float)Math.Sin(half) / len;
			return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(half));
		}

		// Unity's order: z, then x, then y.
		public static Quaternion Euler(Vector3 e)
		{
			return AngleAxis(e.y, Vector3.up) * AngleAxis(e.x, Vector3.right) * AngleAxis(e.z, Vector3.forward);
		}

		public Vector3 eulerAngles
		{
			get
			{
				float sx = Mathf.Clamp(2 * (w * x - y * z), -1, 1);
				return new Vector3(
					Deg(Math.Asin(sx)),
					Deg(Math.Atan2(2 * (w * y + x * z), 1 - 2 * (x * x + y * y))),
					Deg(Math.Atan2(2 * (w * z + x * y), 1 - 2 * (x * x + z * z))));
			}
		}

		static float Deg(double rad) { return (float)((rad * Mathf.Rad2Deg + 360) % 360); }

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * new Quaternion(-q.x, -q.y, -q.z, q.w);
			return new Vector3(r.x, r.y, r.z);
		}
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color(1, 1, 1, 1); } }
		public static Color red { get { return new Color(1, 0, 0, 1); } }
		public override string ToString() { return string.Format("RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a); }
	}

	public struct Bounds
	{
		public Vector3 center, size;
		public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Transform transform { get { return collider.transform; } }
	}

	public static class Mathf
	{
		public const float Deg2Rad = (float)(Math.PI / 180), Rad2Deg = (float)(180 / Math.PI);
		public static float Abs(float f) { return Math.Abs(f); }
		public static float Ceil(float f) { return (float)Math.Ceiling(f); }
		internal static float Clamp(float v, float min, float max) { return v < min ? min : v > max ? max : v; }
	}

	public static class Random
	{
		static System.Random random = new System.Random();
		static int _seed;

		public static int seed
		{
			get { return _seed; }
			set { _seed = value; random = new System.Random(value); }
		}

		// max exclusive; min > max gives a value between them, as Unity does, and never throws
		public static int Range(int min, int max)
		{
			return min == max ? min : min + (int)Math.Floor(random.NextDouble() * (max - min));
		}

		/// <summary>
		/// NextDouble never reaches 1, so max is never returned here. Unity's float Range includes
		/// max.
		/// </summary>
		public static float Range(float min, float max)
		{
			return min + (float)random.NextDouble() * (max - min);
		}
	}

	public enum TouchPhase { Began, Ended }
	public enum KeyCode { Escape }
	public enum RuntimePlatform { Android }
	public enum ForceMode { Force }
	public enum Space { World, Self }

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}
}
