// Stand-in for Unity's PlayerPrefs: int, float and string values by key, kept in
// PlayerPrefs.json in Application.persistentDataPath and written on each change; not the engine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		private sealed class Store
		{
			public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
			public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
		}

		private static readonly object sync = new object();
		private static readonly JsonSerializerOptions options = new JsonSerializerOptions
		{
			WriteIndented = true,
			NumberHandling = System.Text.Json.Serialization.JsonNumberHandling.AllowNamedFloatingPointLiterals
		};
		private static Store store;
		private static string loadedFolder;

		private static string FilePath(string folder)
		{
			return Path.Combine(folder, "PlayerPrefs.json");
		}

		/// <summary>
		/// The values of the current persistentDataPath, read from its file when the folder changed.
		/// </summary>
		private static Store Current
		{
			get
			{
				string folder = Application.persistentDataPath;
				// Changing persistentDataPath switches to the values in that folder's file. Unity
				// keeps its own PlayerPrefs outside persistentDataPath, so there they do not
				// follow that path.
				if (store is null || loadedFolder != folder)
				{
					store = Read(folder);
					loadedFolder = folder;
				}
				return store;
			}
		}

		private static Store Read(string folder)
		{
			string file = FilePath(folder);
			if (!File.Exists(file))
			{
				return new Store();
			}
			try
			{
				Store s = JsonSerializer.Deserialize<Store>(File.ReadAllText(file), options);
				if (s is null)
				{
					return new Store();
				}
				s.ints = s.ints ?? new Dictionary<string, int>();
				s.floats = s.floats ?? new Dictionary<string, float>();
				s.strings = s.strings ?? new Dictionary<string, string>();
				return s;
			}
			catch (Exception e)
			{
				Debug.LogWarning("PlayerPrefs: cannot read " + file + ": " + e.Message);
				return new Store();
			}
		}

		/// <summary>
		/// Unity writes its PlayerPrefs to disk on PlayerPrefs.Save or when the application quits,
		/// not after every change as this stub does.
		/// </summary>
		private static void Write()
		{
			string folder = loadedFolder;
			Directory.CreateDirectory(folder);
			File.WriteAllText(FilePath(folder), JsonSerializer.Serialize(store, options));
		}

		/// <summary>
		/// Forgets the values in memory; the next access reads the file again (Engine.Reset).
		/// </summary>
		internal static void Reload()
		{
			lock (sync)
			{
				store = null;
				loadedFolder = null;
			}
		}

		private static void Remove(Store s, string key)
		{
			s.ints.Remove(key);
			s.floats.Remove(key);
			s.strings.Remove(key);
		}

		public static void SetFloat(string key, float value)
		{
			lock (sync)
			{
				Store s = Current;
				Remove(s, key);
				s.floats[key] = value;
				Write();
			}
		}

		public static float GetFloat(string key, float defaultValue)
		{
			lock (sync)
			{
				float v;
				return Current.floats.TryGetValue(key, out v) ? v : defaultValue;
			}
		}

		public static void SetString(string key, string value)
		{
			lock (sync)
			{
				Store s = Current;
				Remove(s, key);
				s.strings[key] = value ?? string.Empty;
				Write();
			}
		}

		public static void DeleteAll()
		{
			lock (sync)
			{
				Store s = Current;
				s.ints.Clear();
				s.floats.Clear();
				s.strings.Clear();
				Write();
			}
		}
	}
}
