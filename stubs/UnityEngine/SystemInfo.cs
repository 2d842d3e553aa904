// Stand-in for Unity's SystemInfo: fixed, non-null descriptions of the machine; not the engine.
using System;
using System.Runtime.InteropServices;

namespace UnityEngine
{
	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier
		{
			get
			{
				return "00000000000000000000000000000000";
			}
		}

		public static string deviceName
		{
			get
			{
				return "Stand-in device";
			}
		}

		public static string deviceModel
		{
			get
			{
				return "PC";
			}
		}

		public static string graphicsDeviceName
		{
			get
			{
				return "No graphics device";
			}
		}

		public static int graphicsDeviceID
		{
			get
			{
				return 0;
			}
		}

		/// <summary>
		/// This size and systemMemorySize are fixed here, while Unity reports the machine's actual
		/// figures in megabytes.
		/// </summary>
		public static int graphicsMemorySize
		{
			get
			{
				return 512;
			}
		}

		public static string operatingSystem
		{
			get
			{
				return RuntimeInformation.OSDescription ?? "Unknown";
			}
		}

		public static int systemMemorySize
		{
			get
			{
				return 4096;
			}
		}
	}
}
