// Stand-in for Unity's engine: vectors, rotations, maths, chance and time; System.Numerics does the arithmetic.
using System;
using Numerics = System.Numerics;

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

		internal Vector3(Numerics.Vector3 v) : this(v.X, v.Y, v.Z)
		{
		}

		internal Numerics.Vector3 numerics { get { return new Numerics.Vector3(x, y, z); } }
		internal float magnitude { get { return numerics.Length(); } }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public Vector3 normalized { get { return magnitude > 1e-5f ? this * (1 / magnitude) : zero; } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

		public static float Distance(Vector3 a, Vector3 b)
		{
			return (a - b).magnitude;
		}

		public static float Dot(Vector3 lhs, Vector3 rhs)
		{
			return lhs.x * rhs.x + lhs.y * rhs.y + lhs.z * rhs.z;
		}

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			float distance = Distance(current, target);
			return distance <= maxDistanceDelta ? target : current + (target - current) * (maxDistanceDelta / distance);
		}

		public override string ToString()
		{
			return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		internal Quaternion(Numerics.Quaternion q)
		{
			x = q.X;
			y = q.Y;
			z = q.Z;
			w = q.W;
		}

		Numerics.Quaternion numerics { get { return new Numerics.Quaternion(x, y, z, w); } }
		public static Quaternion identity { get { return new Quaternion(Numerics.Quaternion.Identity); } }

		public static Quaternion operator *(Quaternion lhs, Quaternion rhs) { return new Quaternion(lhs.numerics * rhs.numerics); }
		public static Vector3 operator *(Quaternion rotation, Vector3 point) { return new Vector3(Numerics.Vector3.Transform(point.numerics, rotation.numerics)); }

		// Unity's order: z, then x, then y.
		public static Quaternion Euler(Vector3 euler)
		{
			return new Quaternion(Numerics.Quaternion.CreateFromYawPitchRoll(euler.y * Mathf.Deg2Rad, euler.x * Mathf.Deg2Rad, euler.z * Mathf.Deg2Rad));
		}

		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			return new Quaternion(Numerics.Quaternion.CreateFromAxisAngle(axis.normalized.numerics, angle * Mathf.Deg2Rad));
		}

		public static Quaternion FromToRotation(Vector3 fromDirection, Vector3 toDirection)
		{
			Numerics.Vector3 from = fromDirection.normalized.numerics, to = toDirection.normalized.numerics, axis = Numerics.Vector3.Cross(from, to);
			return new Quaternion(Numerics.Quaternion.Normalize(new Numerics.Quaternion(axis, 1 + Numerics.Vector3.Dot(from, to))));
		}

		public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
		{
			Numerics.Vector3 z = forward.normalized.numerics, x = Numerics.Vector3.Cross(upwards.numerics, z);
			if (x.LengthSquared() < 1e-12f) return FromToRotation(Vector3.forward, forward);
			x = Numerics.Vector3.Normalize(x);
			Numerics.Vector3 y = Numerics.Vector3.Cross(z, x);
			return new Quaternion(Numerics.Quaternion.CreateFromRotationMatrix(new Numerics.Matrix4x4(x.X, x.Y, x.Z, 0, y.X, y.Y, y.Z, 0, z.X, z.Y, z.Z, 0, 0, 0, 0, 1)));
		}

		public static Quaternion Inverse(Quaternion rotation)
		{
			return new Quaternion(Numerics.Quaternion.Inverse(rotation.numerics));
		}

		public Vector3 eulerAngles
		{
			get
			{
				Vector3 f = this * Vector3.forward;
				float pitch = MathF.Asin(Math.Clamp(-f.y, -1, 1)), yaw = Mathf.Atan2(f.x, f.z), roll = Mathf.Atan2((this * Vector3.right).y, (this * Vector3.up).y);
				return new Vector3(Degrees(pitch), Degrees(yaw), Degrees(roll));
			}
		}

		static float Degrees(float radians)
		{
			return (radians * Mathf.Rad2Deg % 360 + 360) % 360;
		}
	}

	public static class Mathf
	{
		public const float Infinity = float.PositiveInfinity;
		public const float Deg2Rad = MathF.PI / 180;
		public const float Rad2Deg = 180 / MathF.PI;

		public static float Lerp(float a, float b, float t)
		{
			return a + (b - a) * Math.Clamp(t, 0, 1);
		}

		public static float Atan2(float y, float x)
		{
			return MathF.Atan2(y, x);
		}

		public static float Cos(float f)
		{
			return MathF.Cos(f);
		}
	}

	public static class Random
	{
		static System.Random generator = new System.Random();

		public static void InitState(int seed)
		{
			generator = new System.Random(seed);
		}

		public static int Range(int minInclusive, int maxExclusive)
		{
			return maxExclusive > minInclusive ? generator.Next(minInclusive, maxExclusive) : minInclusive;
		}

		public static float Range(float minInclusive, float maxInclusive)
		{
			// This never returns maxInclusive, since NextDouble is below 1, though Unity's float
			// Range can return its maximum.
			return minInclusive + (maxInclusive - minInclusive) * (float)generator.NextDouble();
		}

		// Uniform over all rotations.
		public static Quaternion rotation
		{
			get
			{
				float u = (float)generator.NextDouble(), a = Range(0, 2 * MathF.PI), b = Range(0, 2 * MathF.PI);
				float s = MathF.Sqrt(1 - u), t = MathF.Sqrt(u);
				return new Quaternion(new Numerics.Quaternion(s * MathF.Sin(a), s * MathF.Cos(a), t * MathF.Sin(b), t * MathF.Cos(b)));
			}
		}
	}

	public static class Time
	{
		/// <summary>
		/// Time moves only with engine steps of 0.02 s each, not with real time, unlike Unity.
		/// </summary>
		public static float time { get { return Engine.frame * deltaTime; } }
		/// <summary>
		/// This is always 0.02 here, Unity's default fixed step. In Unity, deltaTime changes from
		/// frame to frame outside FixedUpdate.
		/// </summary>
		public static float deltaTime { get { return 0.02f; } }
	}
}
