// Stand-in for the old Bugsnag notifier (a crash-report service, not rebuilt here). Its calls keep
// the values given (user id, context, the tabs of extra data) and log them with Debug.Log; nothing
// is sent anywhere.
using System.Collections.Generic;
using UnityEngine;

public class Bugsnag : MonoBehaviour
{
	private static string userId;
	private static string context;
	private static readonly Dictionary<string, Dictionary<string, string>> tabs = new Dictionary<string, Dictionary<string, string>>();

	public static string UserId
	{
		get { return userId; }
		set
		{
			userId = value;
			Debug.Log("Bugsnag: user id " + value);
		}
	}

	public static string Context
	{
		get { return context; }
		set
		{
			context = value;
			Debug.Log("Bugsnag: context " + value);
		}
	}

	/// <summary>
	/// Keeps the value under the tab and attribute; a second call for the same pair replaces it.
	/// </summary>
	public static void AddToTab(string tab, string attribute, string value)
	{
		lock (tabs)
		{
			Dictionary<string, string> t;
			if (!tabs.TryGetValue(tab, out t))
			{
				t = new Dictionary<string, string>();
				tabs[tab] = t;
			}
			t[attribute] = value;
		}
		Debug.Log("Bugsnag: " + tab + "." + attribute + " = " + value);
	}

	/// <summary>
	/// No screen is captured; the call is only logged.
	/// </summary>
	public static void Screenshot()
	{
		Debug.Log("Bugsnag: screenshot (not taken)");
	}
}
