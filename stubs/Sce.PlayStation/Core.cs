// Stand-in for the SDK's Sce.PlayStation.Core: the vector and maths types the game uses.
using System;

namespace Sce.PlayStation.Core
{
	public struct Vector2
	{
		public float X;
		public float Y;

		public static readonly Vector2 Zero = new Vector2(0, 0);
		public static readonly Vector2 One = new Vector2(1, 1);
		public static readonly Vector2 UnitY = new Vector2(0, 1);

		public Vector2(float x, float y)
		{
			X = x;
			Y = y;
		}

		public float LengthSquared()
		{
			return X * X + Y * Y;
		}

		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.X + b.X, a.Y + b.Y); }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.X - b.X, a.Y - b.Y); }
		public static Vector2 operator -(Vector2 a) { return new Vector2(-a.X, -a.Y); }
		public static Vector2 operator *(Vector2 a, Vector2 b) { return new Vector2(a.X * b.X, a.Y * b.Y); }
		public static Vector2 operator *(Vector2 a, float s) { return new Vector2(a.X * s, a.Y * s); }
		public static Vector2 operator *(float s, Vector2 a) { return new Vector2(a.X * s, a.Y * s); }
		public static Vector2 operator /(Vector2 a, Vector2 b) { return new Vector2(a.X / b.X, a.Y / b.Y); }
		public static Vector2 operator /(Vector2 a, float s) { return new Vector2(a.X / s, a.Y / s); }
	}

	public struct Vector3
	{
		public float X;
		public float Y;
		public float Z;
	}

	public struct Vector4
	{
		public float X;
		public float Y;
		public float Z;
		public float W;

		public Vector4(float x, float y, float z, float w)
		{
			X = x;
			Y = y;
			Z = z;
			W = w;
		}
	}

	/// <summary>
	/// A 2D transform of scale then translation, which is all a node here has.
	/// </summary>
	public struct Matrix3
	{
		/// <summary>
		/// The SDK's Matrix3 is a full 3x3 matrix that can also rotate and skew. This one holds
		/// only a scale and a translation, so no transform built from it ever rotates.
		/// </summary>
		public Vector2 Scale;
		public Vector2 Translation;

		public Vector2 TransformPoint(Vector2 point)
		{
			return Translation + Scale * point;
		}

		public Matrix3 Multiply(Matrix3 inner)
		{
			return new Matrix3 { Scale = Scale * inner.Scale, Translation = TransformPoint(inner.Translation) };
		}

		public Vector2 InverseTransformPoint(Vector2 point)
		{
			return (point - Translation) / Scale;
		}
	}

	public struct Matrix4
	{
	}

	public static class FMath
	{
		public static float Max(float a, float b)
		{
			return Math.Max(a, b);
		}
	}

	public static class Debug
	{
	}
}
