// Stand-in for Unity's Random: Range(int, int) excludes max, Range(float, float) includes it;
// not the engine.
using System;

namespace UnityEngine
{
	public static class Random
	{
		private static System.Random generator = new System.Random();

		/// <summary>
		/// Reseeds the generator, so a test can make the picks repeatable.
		/// </summary>
		public static int seed
		{
			set
			{
				generator = new System.Random(value);
			}
		}

		/// <summary>
		/// A number in [0, 1], both ends included.
		/// </summary>
		public static float value
		{
			get
			{
				return (float)(generator.Next(0, 16777217) / 16777216.0);
			}
		}

		/// <summary>
		/// A whole number in [min, max): max itself is never returned; min when max is not above it.
		/// </summary>
		public static int Range(int min, int max)
		{
			if (max <= min)
			{
				return min;
			}
			return generator.Next(min, max);
		}

		public static float Range(float min, float max)
		{
			return min + (max - min) * value;
		}

		public static Vector3 insideUnitSphere
		{
			get
			{
				while (true)
				{
					Vector3 v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
					if (v.sqrMagnitude <= 1f)
					{
						return v;
					}
				}
			}
		}

		public static Vector2 insideUnitCircle
		{
			get
			{
				while (true)
				{
					Vector2 v = new Vector2(Range(-1f, 1f), Range(-1f, 1f));
					if (v.sqrMagnitude <= 1f)
					{
						return v;
					}
				}
			}
		}

		public static Vector3 onUnitSphere
		{
			get
			{
				while (true)
				{
					Vector3 v = insideUnitSphere;
					if (v.sqrMagnitude > 1e-6f)
					{
						return v.normalized;
					}
				}
			}
		}

		public static Quaternion rotation
		{
			get
			{
				return Quaternion.Euler(Range(0f, 360f), Range(0f, 360f), Range(0f, 360f));
			}
		}
	}
}
