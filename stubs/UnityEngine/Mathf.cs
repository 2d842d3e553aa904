// Stand-in for Unity's Mathf: float maths with Unity's rules (Sign(0) = 1, rounding half to even,
// angles wrapped through DeltaAngle); not the engine.
using System;

namespace UnityEngine
{
	public static class Mathf
	{
		public static float Sin(float f)
		{
			return (float)Math.Sin(f);
		}

		public static float Abs(float f)
		{
			return Math.Abs(f);
		}

		public static float Max(float a, float b)
		{
			return a > b ? a : b;
		}

		/// <summary>
		/// 1 for zero and positive values, -1 for negative ones.
		/// </summary>
		public static float Sign(float f)
		{
			return f >= 0f ? 1f : -1f;
		}

		public static float Clamp(float value, float min, float max)
		{
			if (value < min)
			{
				return min;
			}
			if (value > max)
			{
				return max;
			}
			return value;
		}

		public static int Clamp(int value, int min, int max)
		{
			if (value < min)
			{
				return min;
			}
			if (value > max)
			{
				return max;
			}
			return value;
		}

		/// <summary>
		/// Rounds half to even, like Unity: Round(2.5) = 2, Round(3.5) = 4.
		/// </summary>
		public static float Round(float f)
		{
			return (float)Math.Round(f, MidpointRounding.ToEven);
		}

		public static int RoundToInt(float f)
		{
			return (int)Math.Round(f, MidpointRounding.ToEven);
		}

		public static float MoveTowards(float current, float target, float maxDelta)
		{
			if (Math.Abs(target - current) <= maxDelta)
			{
				return target;
			}
			return current + Sign(target - current) * maxDelta;
		}

		/// <summary>
		/// Like MoveTowards, but the way round the 360 degree wrap is the shorter one.
		/// </summary>
		public static float MoveTowardsAngle(float current, float target, float maxDelta)
		{
			float delta = DeltaAngle(current, target);
			if (-maxDelta < delta && delta < maxDelta)
			{
				return target;
			}
			return MoveTowards(current, current + delta, maxDelta);
		}

		/// <summary>
		/// The shortest difference between two angles in degrees, in [-180, 180].
		/// </summary>
		public static float DeltaAngle(float current, float target)
		{
			float delta = Repeat(target - current, 360f);
			if (delta > 180f)
			{
				delta -= 360f;
			}
			return delta;
		}

		public static float Repeat(float t, float length)
		{
			return Clamp(t - (float)Math.Floor(t / length) * length, 0f, length);
		}
	}
}
