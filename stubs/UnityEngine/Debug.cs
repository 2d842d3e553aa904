// Stand-in for Unity's Debug: log lines written to standard output, safe from any thread (a
// finalizer logs); not the engine.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		private static readonly object sync = new object();

		/// <summary>
		/// False unless the host or a test says otherwise.
		/// </summary>
		public static bool isDebugBuild { get; set; }

		private static void Write(string line)
		{
			lock (sync)
			{
				Console.Out.WriteLine(line);
				Console.Out.Flush();
			}
		}

		private static string Text(object message)
		{
			return message is null ? "Null" : message.ToString();
		}

		public static void Log(object message)
		{
			Write(Text(message));
		}

		public static void LogWarning(object message)
		{
			Write("Warning: " + Text(message));
		}

		public static void LogError(object message)
		{
			Write("Error: " + Text(message));
		}
	}
}
