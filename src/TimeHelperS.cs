using System;

public static class TimeHelperS
{
	/// <summary>
	/// Seconds as "SS.mmm", e.g. 7.25 gives "07.250".
	/// </summary>
	public static string SSmmmDot(float seconds)
	{
		TimeSpan t = TimeSpan.FromSeconds(seconds);
		return ((int)t.TotalSeconds).ToString("00") + "." + t.Milliseconds.ToString("000");
	}
}
