using UnityEngine;

/// <summary>
/// Writes the plug-in wrappers' messages to the log and, in a debug build, into the debug overlay
/// under the wrapper's key.
/// </summary>
public static class DebugHelper
{
	public static void EtceteraLog(string message)
	{
		Log("Etcetera", message);
	}
	
	public static void FlurryLog(string message)
	{
		Log("Flurry", message);
	}
	
	private static void Log(string key, string message)
	{
		Debug.Log(key + ": " + message);
		if (Debug.isDebugBuild)
		{
			UIDebug.Instance.DoLog(key, message);
		}
	}
}
