// Stand-in for Unity's vectors, quaternions, Mathf and Random; the arithmetic is System.Numerics'.
using System;
using N = System.Numerics;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }

		internal N.Vector3 Num { get { return new N.Vector3(x, y, z); } }
		internal static Vector3 De(N.Vector3 v) { return new Vector3(v.X, v.Y, v.Z); }

		public static Vector3 Scale(Vector3 a, Vector3 b) { return De(a.Num * b.Num); }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return De(a.Num + b.Num); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return De(a.Num - b.Num); }
		public static Vector3 operator -(Vector3 a) { return De(-a.Num); }
		public static Vector3 operator *(Vector3 a, float d) { return De(a.Num * d); }
		public static Vector3 operator *(float d, Vector3 a) { return De(a.Num * d); }

		public override string ToString()
		{
			return FormattableString.Invariant($"({x:F2}, {y:F2}, {z:F2})");
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		private Quaternion(N.Quaternion q)
		{
			x = q.X;
			y = q.Y;
			z = q.Z;
			w = q.W;
		}

		private N.Quaternion Num { get { return new N.Quaternion(x, y, z, w); } }

		public static Quaternion identity { get { return new Quaternion(N.Quaternion.Identity); } }

		// Unity's order: z, then x, then y, in degrees.
		public static Quaternion Euler(float x, float y, float z)
		{
			return new Quaternion(N.Quaternion.CreateFromYawPitchRoll(y * Mathf.Deg2Rad, x * Mathf.Deg2Rad, z * Mathf.Deg2Rad));
		}

		public static Quaternion Euler(Vector3 euler)
		{
			return Euler(euler.x, euler.y, euler.z);
		}

		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			return new Quaternion(N.Quaternion.CreateFromAxisAngle(N.Vector3.Normalize(axis.Num), angle * Mathf.Deg2Rad));
		}

		public static Quaternion Inverse(Quaternion q)
		{
			return new Quaternion(N.Quaternion.Inverse(q.Num));
		}

		// Each angle in 0 to 360.
		public Vector3 eulerAngles
		{
			get
			{
				float ex = MathF.Asin(Math.Clamp(2 * (w * x - y * z), -1f, 1f));
				float ey = MathF.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
				float ez = MathF.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
				return new Vector3(Mathf.Repeat(ex * Mathf.Rad2Deg, 360), Mathf.Repeat(ey * Mathf.Rad2Deg, 360), Mathf.Repeat(ez * Mathf.Rad2Deg, 360));
			}
		}

		public static Quaternion operator *(Quaternion a, Quaternion b) { return new Quaternion(a.Num * b.Num); }
		public static Vector3 operator *(Quaternion q, Vector3 v) { return Vector3.De(N.Vector3.Transform(v.Num, q.Num)); }
	}

	public static class Mathf
	{
		public const float Deg2Rad = MathF.PI / 180f;
		public const float Rad2Deg = 180f / MathF.PI;

		public static int FloorToInt(float f)
		{
			return (int)MathF.Floor(f);
		}

		public static float Repeat(float t, float length)
		{
			// Unity's Repeat also clamps the result to 0..length. This stub does not, so float
			// rounding can rarely return length itself.
			return t - MathF.Floor(t / length) * length;
		}

		// Lerps by the shortest way round.
		public static float LerpAngle(float a, float b, float t)
		{
			float delta = Repeat(b - a, 360);
			if (delta > 180)
				delta -= 360;
			return a + delta * Math.Clamp(t, 0f, 1f);
		}
	}

	public static class Random
	{
		private static readonly System.Random gerador = new System.Random();

		// The maximum is left out.
		public static int Range(int min, int max)
		{
			return gerador.Next(min, max);
		}
	}
}
