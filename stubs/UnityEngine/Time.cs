// Stand-in for Unity's Time: the clock Engine.Frame advances (scaled by timeScale), plus real
// wall-clock time since start; not the engine.
using System.Diagnostics;

namespace UnityEngine
{
	public static class Time
	{
		private static readonly Stopwatch clock = Stopwatch.StartNew();

		/// <summary>
		/// Scaled seconds since the start (or since Engine.Reset).
		/// </summary>
		public static float time { get; internal set; }

		/// <summary>
		/// Scaled seconds of the current frame; fixedDeltaTime while FixedUpdate runs; 0 while paused.
		/// </summary>
		public static float deltaTime { get; internal set; }

		public static float unscaledDeltaTime { get; internal set; }

		public static float unscaledTime { get; internal set; }

		public static float fixedTime { get; internal set; }

		public static float fixedDeltaTime { get; set; } = 0.02f;

		public static float timeScale { get; set; } = 1f;

		public static int frameCount { get; internal set; }

		/// <summary>
		/// Real seconds since the program started, whatever the frame loop does.
		/// </summary>
		public static float realtimeSinceStartup
		{
			get
			{
				return (float)clock.Elapsed.TotalSeconds;
			}
		}

		internal static void Reset()
		{
			time = 0f;
			deltaTime = 0f;
			unscaledDeltaTime = 0f;
			unscaledTime = 0f;
			fixedTime = 0f;
			fixedDeltaTime = 0.02f;
			timeScale = 1f;
			frameCount = 0;
		}
	}
}
