// Stand-in for Unity's Application: data folders the host sets, a Quit flag the host reads, and
// OpenURL written to the log; not the engine.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		private static string streamingAssets;
		private static string persistentData;

		private static string DefaultDataPath
		{
			get
			{
				return Path.Combine(AppContext.BaseDirectory, "Data");
			}
		}

		/// <summary>
		/// Where the game keeps its databases; defaults to Data beside the program.
		/// </summary>
		public static string streamingAssetsPath
		{
			get
			{
				return streamingAssets ?? DefaultDataPath;
			}
			set
			{
				streamingAssets = value;
			}
		}

		/// <summary>
		/// Where PlayerPrefs.json is kept; defaults to Data beside the program. Changing it reloads
		/// PlayerPrefs from the new folder.
		/// </summary>
		public static string persistentDataPath
		{
			get
			{
				return persistentData ?? DefaultDataPath;
			}
			set
			{
				persistentData = value;
			}
		}

		public static int targetFrameRate { get; set; } = -1;

		[Obsolete("This property is deprecated, please use LoadLevelAsync to detect if a specific scene is currently loading.")]
		public static bool isLoadingLevel
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Set by Quit(); the host ends its loop when it sees it.
		/// </summary>
		public static bool quitRequested { get; set; }

		public static void Quit()
		{
			quitRequested = true;
		}

		public static void OpenURL(string url)
		{
			Debug.Log("OpenURL: " + url);
		}
	}
}
