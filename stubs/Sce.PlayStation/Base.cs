// Stand-in for the SDK's Sce.PlayStation.HighLevel.GameEngine2D.Base: the small value types,
// colours and maths helpers the game uses.
using Sce.PlayStation.Core;

namespace Sce.PlayStation.HighLevel.GameEngine2D.Base
{
	public struct Vector2i
	{
		public int X;
		public int Y;

		public Vector2i(int x, int y)
		{
			X = x;
			Y = y;
		}
	}

	public struct Bounds2
	{
		public Vector2 Min;
		public Vector2 Max;

		public Bounds2(Vector2 min, Vector2 max)
		{
			Min = min;
			Max = max;
		}

		public Vector2 Center
		{
			get { return (Min + Max) * 0.5f; }
		}

		public bool IsInside(Vector2 point)
		{
			return point.X >= Min.X && point.X <= Max.X && point.Y >= Min.Y && point.Y <= Max.Y;
		}
	}

	/// <summary>
	/// A quad: its corner T and its size S.
	/// </summary>
	public struct TRS
	{
		/// <summary>
		/// The SDK's TRS also carries a rotation; here a quad is always an upright box from its
		/// corner T with size S.
		/// </summary>
		public Vector2 T;
		public Vector2 S;

		public TRS(Bounds2 bounds)
		{
			T = bounds.Min;
			S = bounds.Max - bounds.Min;
		}
	}

	public enum BlendMode
	{
		None,
		Normal
	}

	public static class Colors
	{
		public static readonly Vector4 White = new Vector4(1, 1, 1, 1);
		public static readonly Vector4 Yellow = new Vector4(1, 1, 0, 1);
		public static readonly Vector4 Cyan = new Vector4(0, 1, 1, 1);
		public static readonly Vector4 Grey30 = new Vector4(0.3f, 0.3f, 0.3f, 1);
		public static readonly Vector4 LightBlue = new Vector4(0.68f, 0.85f, 0.9f, 1);
	}

	public static class Math
	{
		public static Vector4 Lerp(Vector4 a, Vector4 b, float t)
		{
			return new Vector4(a.X + (b.X - a.X) * t, a.Y + (b.Y - a.Y) * t, a.Z + (b.Z - a.Z) * t, a.W + (b.W - a.W) * t);
		}

		public static Vector4 SetAlpha(Vector4 color, float alpha)
		{
			return new Vector4(color.X, color.Y, color.Z, alpha);
		}

		public static float PowEaseOut(float x, float power)
		{
			return 1 - (float)System.Math.Pow(1 - x, power);
		}
	}
}
