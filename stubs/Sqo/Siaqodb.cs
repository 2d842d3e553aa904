// Replacement for the Siaqodb object database: the store, one folder of JSON files, one per type.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json;

namespace Sqo
{
	/// <summary>
	/// An object store in a folder. Each stored type has a file named after its full name plus
	/// ".json", rewritten on every change and read back the first time the type is used. Every
	/// entity has a public int OID: 0 stores it as a new record with the next free OID (the
	/// highest stored one plus one) and writes that OID into the object; a set OID stores it at
	/// that OID, replacing the record there. Reads give fresh copies.
	/// The tables live in a cache shared by every instance opened on the same folder (several may
	/// be open at once), keyed by the full path of the type's file, and no file stays open.
	/// </summary>
	public class Siaqodb
	{
		static readonly object gate = new object();
		static readonly Dictionary<string, SqoTable> cache = new Dictionary<string, SqoTable>(StringComparer.Ordinal);
		
		readonly string folder;
		bool closed;
		
		/// <summary>
		/// Opens the store in the folder, creating the folder if it is missing. Cached tables of
		/// this folder whose files were removed or changed since they were written are dropped, so
		/// they are read again from the folder.
		/// </summary>
		public Siaqodb(string folder)
		{
			if (string.IsNullOrEmpty(folder))
			{
				throw new ArgumentException("Siaqodb: no folder given", "folder");
			}
			this.folder = FolderKey(folder);
			Directory.CreateDirectory(this.folder);
			lock (gate)
			{
				foreach (SqoTable table in TablesIn(this.folder))
				{
					if (!table.Dirty && !table.MatchesFile())
					{
						cache.Remove(table.File);
					}
				}
			}
		}
		
		/// <summary>
		/// Forgets every cached table, so each store is read again from its files.
		/// </summary>
		public static void ResetCache()
		{
			lock (gate)
			{
				cache.Clear();
			}
		}
		
		public void StoreObject(object obj)
		{
			if (obj == null)
			{
				throw new ArgumentNullException("obj");
			}
			CheckOpen();
			lock (gate)
			{
				SqoTable table = TableOf(obj.GetType());
				int oid = SqoSerializer.GetOid(obj);
				if (oid < 0)
				{
					throw new ArgumentException("Siaqodb: negative OID " + oid + " on " + obj.GetType().FullName);
				}
				if (oid == 0)
				{
					oid = table.NextOid;
					SqoSerializer.SetOid(obj, oid);
				}
				table.Records[oid] = SqoSerializer.ToRecord(obj);
				table.Save();
			}
		}
		
		/// <summary>
		/// Stores only the named fields or properties into the stored record with the object's OID,
		/// leaving its other values as stored. With no such record the whole object is stored.
		/// </summary>
		public void StoreObjectPartially(object obj, params string[] fieldNames)
		{
			if (obj == null)
			{
				throw new ArgumentNullException("obj");
			}
			CheckOpen();
			lock (gate)
			{
				SqoTable table = TableOf(obj.GetType());
				int oid = SqoSerializer.GetOid(obj);
				JsonElement record;
				if (oid <= 0 || !table.Records.TryGetValue(oid, out record))
				{
					StoreObject(obj);
					return;
				}
				table.Records[oid] = SqoSerializer.MergeRecord(record, obj, fieldNames ?? new string[0]);
				table.Save();
			}
		}
		
		/// <summary>
		/// Removes the stored record with the object's OID from the object's type; OID 0 or an OID
		/// not stored do nothing.
		/// </summary>
		public void Delete(object obj)
		{
			if (obj == null)
			{
				throw new ArgumentNullException("obj");
			}
			CheckOpen();
			lock (gate)
			{
				SqoTable table = TableOf(obj.GetType());
				if (table.Records.Remove(SqoSerializer.GetOid(obj)))
				{
					table.Save();
				}
			}
		}
		
		public int Count<T>()
		{
			CheckOpen();
			lock (gate)
			{
				return TableOf(typeof(T)).Records.Count;
			}
		}
		
		/// <summary>
		/// Removes every record of the type, and its file.
		/// </summary>
		public void DropType<T>()
		{
			CheckOpen();
			lock (gate)
			{
				SqoTable table = TableOf(typeof(T));
				table.Records.Clear();
				table.Save();
			}
		}
		
		/// <summary>
		/// The stored objects of the type. The query is deferred: each enumeration reads the
		/// records as they are when it starts and yields new copies in OID order.
		/// </summary>
		public ISqoQuery<T> Cast<T>()
		{
			CheckOpen();
			return new SqoQuery<T>(this);
		}
		
		/// <summary>
		/// Writes every table of this folder that is not yet on disk in full.
		/// </summary>
		public void Flush()
		{
			CheckOpen();
			lock (gate)
			{
				FlushFolder(folder);
			}
		}
		
		/// <summary>
		/// Flushes and closes this instance; other instances on the folder stay usable.
		/// </summary>
		public void Close()
		{
			if (closed)
			{
				return;
			}
			lock (gate)
			{
				FlushFolder(folder);
			}
			closed = true;
		}
		
		internal JsonElement[] Snapshot(Type type)
		{
			CheckOpen();
			lock (gate)
			{
				SortedDictionary<int, JsonElement> records = TableOf(type).Records;
				JsonElement[] snapshot = new JsonElement[records.Count];
				records.Values.CopyTo(snapshot, 0);
				return snapshot;
			}
		}
		
		/// <summary>
		/// The full path of a store folder without a trailing separator; doubled separators and
		/// relative parts are resolved, so every spelling of a folder gives one key.
		/// </summary>
		internal static string FolderKey(string path)
		{
			return Path.TrimEndingDirectorySeparator(Path.GetFullPath(path));
		}
		
		/// <summary>
		/// Writes the folder's pending tables, then reads each type file back and writes it anew
		/// (sorted, one record per line, duplicates gone, empty tables without a file), drops
		/// leftover temporary files, and caches the tables as now written.
		/// </summary>
		internal static void ShrinkFolder(string folder)
		{
			lock (gate)
			{
				FlushFolder(folder);
				foreach (string temp in Directory.GetFiles(folder, "*.json.tmp"))
				{
					File.Delete(temp);
				}
				foreach (string file in Directory.GetFiles(folder, "*.json"))
				{
					SqoTable table = SqoTable.Load(file);
					table.Save();
					cache[table.File] = table;
				}
			}
		}
		
		static void FlushFolder(string folder)
		{
			foreach (SqoTable table in TablesIn(folder))
			{
				if (table.Dirty)
				{
					table.Save();
				}
			}
		}
		
		static List<SqoTable> TablesIn(string folder)
		{
			List<SqoTable> tables = new List<SqoTable>();
			foreach (SqoTable table in cache.Values)
			{
				if (table.Folder == folder)
				{
					tables.Add(table);
				}
			}
			return tables;
		}
		
		SqoTable TableOf(Type type)
		{
			string file = Path.Combine(folder, FileNameOf(type));
			SqoTable table;
			if (!cache.TryGetValue(file, out table))
			{
				table = SqoTable.Load(file);
				cache[file] = table;
			}
			return table;
		}
		
		static string FileNameOf(Type type)
		{
			StringBuilder name = new StringBuilder(type.FullName ?? type.Name);
			foreach (char c in Path.GetInvalidFileNameChars())
			{
				name.Replace(c, '_');
			}
			return name.Append(".json").ToString();
		}
		
		void CheckOpen()
		{
			if (closed)
			{
				throw new InvalidOperationException("Siaqodb: the store in " + folder + " is closed");
			}
		}
	}
}
