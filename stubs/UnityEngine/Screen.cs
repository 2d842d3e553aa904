// Stand-in for Unity's Screen: a fixed 1024x768 screen whose settings are only stored; not the
// engine.
namespace UnityEngine
{
	public static class Screen
	{
		private static int screenWidth = 1024;
		private static int screenHeight = 768;

		public static int width
		{
			get
			{
				return screenWidth;
			}
			set
			{
				screenWidth = value;
			}
		}

		public static int height
		{
			get
			{
				return screenHeight;
			}
			set
			{
				screenHeight = value;
			}
		}

		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;

		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
	}
}
