using System;

public static class DateTimeExtensions
{
	public enum RoundTo
	{
		Day
	}
	
	/// <summary>
	/// Cuts the time off: rounded to Day, the date at midnight.
	/// </summary>
	public static DateTime Round(this DateTime time, RoundTo to)
	{
		return time.Date;
	}
}
