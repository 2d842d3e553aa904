// Replacement for the Siaqodb object database: Include on queries.
using System.Collections.Generic;

namespace Sqo
{
	/// <summary>
	/// Include names a referenced object to load with the results. Records here hold their
	/// nested objects inline (and the game's paths name plain int fields), so there is nothing
	/// more to load: both overloads hand back the query as it is. The ISqoQuery overload is the
	/// more specific one, so a call on either kind of receiver binds to exactly one of them.
	/// </summary>
	public static class SqoQueryExtensions
	{
		public static IEnumerable<T> Include<T>(this IEnumerable<T> query, string path)
		{
			return query;
		}
	}
}
