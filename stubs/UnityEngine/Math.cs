// Stand-in for the Unity engine's math types (UnityEngine): Vector3, Quaternion (Unity's z, x, y
// Euler order), Mathf and Random, with the members that the scripts call.
using System;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * Mathf.Clamp(t, 0f, 1f); }
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

		public static Quaternion Euler(Vector3 euler)
		{
			Func<float, double> half = degrees => degrees * Math.PI / 360.0;
			Quaternion qx = new Quaternion((float)Math.Sin(half(euler.x)), 0f, 0f, (float)Math.Cos(half(euler.x)));
			Quaternion qy = new Quaternion(0f, (float)Math.Sin(half(euler.y)), 0f, (float)Math.Cos(half(euler.y)));
			Quaternion qz = new Quaternion(0f, 0f, (float)Math.Sin(half(euler.z)), (float)Math.Cos(half(euler.z)));
			return qy * qx * qz;
		}

		public Vector3 eulerAngles
		{
			get
			{
				Func<double, float> degrees = radians => (float)((radians * 180.0 / Math.PI + 360.0) % 360.0);
				return new Vector3(
					degrees(Math.Asin(Math.Clamp(-2.0 * (y * z - w * x), -1.0, 1.0))),
					degrees(Math.Atan2(2.0 * (x * z + w * y), 1.0 - 2.0 * (x * x + y * y))),
					degrees(Math.Atan2(2.0 * (x * y + w * z), 1.0 - 2.0 * (x * x + z * z))));
			}
		}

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
			Quaternion p = q * new Quaternion(v.x, v.y, v.z, 0f) * Inverse(q);
			return new Vector3(p.x, p.y, p.z);
		}

		public static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

		public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
		{
			t = Mathf.Clamp(t, 0f, 1f);
			float dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
			float sign = dot < 0f ? -1f : 1f;
			double theta = Math.Acos(Math.Min(1.0, Math.Abs(dot)));
			double sa = 1.0 - t, sb = t;
			if (theta > 0.001) { sa = Math.Sin((1.0 - t) * theta) / Math.Sin(theta); sb = Math.Sin(t * theta) / Math.Sin(theta); }
			float fa = (float)sa, fb = (float)sb * sign;
			return new Quaternion(a.x * fa + b.x * fb, a.y * fa + b.y * fb, a.z * fa + b.z * fb, a.w * fa + b.w * fb);
		}
	}

	public static class Mathf
	{
		public static float Floor(float f) { return (float)Math.Floor(f); }
		public static float Abs(float f) { return Math.Abs(f); }
		/// <summary>
		/// Math.Clamp throws ArgumentException when min is greater than max; Unity's Mathf.Clamp
		/// does not throw.
		/// </summary>
		public static float Clamp(float value, float min, float max) { return Math.Clamp(value, min, max); }
	}

	public static class Random
	{
		static System.Random generator = new System.Random();
		/// <summary>
		/// NextDouble stays below 1, so max is never returned; Unity's float Range can return max.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)generator.NextDouble() * (max - min); }
	}
}
