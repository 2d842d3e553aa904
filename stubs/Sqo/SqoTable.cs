// Replacement for the Siaqodb object database: the records of one stored type and their file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json;

namespace Sqo
{
	/// <summary>
	/// The records of one type in one store folder, by OID, and the JSON file that holds them:
	/// an array with one record per line, in OID order. A type without records has no file.
	/// Files are replaced whole (written beside and moved over), so no handle stays open and a
	/// file is never left half written.
	/// </summary>
	internal sealed class SqoTable
	{
		internal readonly string File;
		internal readonly SortedDictionary<int, JsonElement> Records = new SortedDictionary<int, JsonElement>();
		/// <summary>
		/// True while the records differ from the file (a write failed); Flush retries it.
		/// </summary>
		internal bool Dirty;
		FileStamp stamp;
		
		SqoTable(string file)
		{
			File = file;
		}
		
		internal string Folder
		{
			get { return Path.GetDirectoryName(File); }
		}
		
		internal int NextOid
		{
			get
			{
				int max = 0;
				foreach (int oid in Records.Keys)
				{
					max = oid;
				}
				return max + 1;
			}
		}
		
		/// <summary>
		/// The table as its file holds it; an empty one when there is no file.
		/// </summary>
		internal static SqoTable Load(string file)
		{
			SqoTable table = new SqoTable(file);
			if (System.IO.File.Exists(file))
			{
				try
				{
					using (JsonDocument document = JsonDocument.Parse(System.IO.File.ReadAllText(file)))
					{
						if (document.RootElement.ValueKind != JsonValueKind.Array)
						{
							throw new JsonException("the file does not hold an array");
						}
						foreach (JsonElement record in document.RootElement.EnumerateArray())
						{
							table.Records[SqoSerializer.OidOfRecord(record)] = record.Clone();
						}
					}
				}
				catch (JsonException e)
				{
					throw new InvalidDataException("Siaqodb: cannot read " + file + ": " + e.Message, e);
				}
			}
			table.stamp = FileStamp.Of(file);
			return table;
		}
		
		internal void Save()
		{
			Dirty = true;
			if (Records.Count == 0)
			{
				if (System.IO.File.Exists(File))
				{
					System.IO.File.Delete(File);
				}
			}
			else
			{
				StringBuilder text = new StringBuilder();
				text.Append("[\n");
				int left = Records.Count;
				foreach (JsonElement record in Records.Values)
				{
					text.Append(JsonSerializer.Serialize(record, SqoSerializer.Options));
					left--;
					text.Append(left > 0 ? ",\n" : "\n");
				}
				text.Append("]\n");
				string temp = File + ".tmp";
				System.IO.File.WriteAllText(temp, text.ToString());
				System.IO.File.Move(temp, File, true);
			}
			Dirty = false;
			stamp = FileStamp.Of(File);
		}
		
		/// <summary>
		/// False when the file was removed or changed by something other than this table.
		/// </summary>
		internal bool MatchesFile()
		{
			return stamp.Equals(FileStamp.Of(File));
		}
		
		struct FileStamp : IEquatable<FileStamp>
		{
			bool exists;
			long length;
			DateTime written;
			
			internal static FileStamp Of(string file)
			{
				FileInfo info = new FileInfo(file);
				FileStamp stamp = new FileStamp();
				stamp.exists = info.Exists;
				if (info.Exists)
				{
					stamp.length = info.Length;
					stamp.written = info.LastWriteTimeUtc;
				}
				return stamp;
			}
			
			public bool Equals(FileStamp other)
			{
				return exists == other.exists && length == other.length && written == other.written;
			}
		}
	}
}
