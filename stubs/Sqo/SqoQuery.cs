// Replacement for the Siaqodb object database: the deferred query behind Siaqodb.Cast<T>().
using System.Collections;
using System.Collections.Generic;
using System.Text.Json;

namespace Sqo
{
	/// <summary>
	/// Takes a snapshot of the stored records of T when an enumeration starts, so the caller may
	/// store or delete while looping, and turns each record into a new object as it is reached.
	/// </summary>
	internal sealed class SqoQuery<T> : ISqoQuery<T>
	{
		readonly Siaqodb db;
		
		internal SqoQuery(Siaqodb db)
		{
			this.db = db;
		}
		
		public IEnumerator<T> GetEnumerator()
		{
			JsonElement[] records = db.Snapshot(typeof(T));
			return Read(records);
		}
		
		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
		
		static IEnumerator<T> Read(JsonElement[] records)
		{
			foreach (JsonElement record in records)
			{
				yield return (T)SqoSerializer.FromRecord(record, typeof(T));
			}
		}
	}
}
