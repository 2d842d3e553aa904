// Stand-in for Unity's Random: Range(int, int) excludes max, Range(float, float) includes it;
// not the engine.
using System;

namespace UnityEngine
{
	public static class Random
	{
		private static System.Random generator = new System.Random();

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
	}
}
