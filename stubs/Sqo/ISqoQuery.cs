// Replacement for the Siaqodb object database: the query type Cast<T>() returns.
using System.Collections.Generic;

namespace Sqo
{
	/// <summary>
	/// The stored objects of one type. Every enumeration reads the store anew and yields fresh
	/// copies in OID order; LINQ works on it through IEnumerable.
	/// </summary>
	public interface ISqoQuery<T> : IEnumerable<T>
	{
	}
}
