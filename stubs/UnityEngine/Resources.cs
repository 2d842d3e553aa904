// Stand-in for Unity's Resources: Load("x/y") reads the view Root/x/y.json and returns a template
// GameObject (outside the scene) that Object.Instantiate builds live copies of; art is not loaded;
// not the engine.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		private static string root;
		private static readonly Dictionary<string, GameObject> cache = new Dictionary<string, GameObject>();

		/// <summary>
		/// The folder views are read from; defaults to Resources beside the program.
		/// </summary>
		public static string Root
		{
			get
			{
				return root ?? Path.Combine(AppContext.BaseDirectory, "Resources");
			}
			set
			{
				root = value;
				ClearCache();
			}
		}

		/// <summary>
		/// The template of the view at Root/path.json, or null when there is no such file.
		/// </summary>
		public static Object Load(string path)
		{
			if (path is null)
			{
				return null;
			}
			string key = path.Replace('\\', '/').Trim('/');
			GameObject template;
			if (cache.TryGetValue(key, out template))
			{
				return template;
			}
			string file = Path.Combine(Root, key + ".json");
			if (!File.Exists(file))
			{
				return null;
			}
			template = ViewBuilder.LoadTemplate(key, file);
			cache[key] = template;
			return template;
		}

		/// <summary>
		/// Views only: any type a GameObject is not gets null (textures, meshes and sounds are not
		/// rebuilt).
		/// </summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			if (!(systemTypeInstance is null) && !systemTypeInstance.IsAssignableFrom(typeof(GameObject)))
			{
				return null;
			}
			return Load(path);
		}

		public static AsyncOperation UnloadUnusedAssets()
		{
			return null;
		}

		internal static void ClearCache()
		{
			cache.Clear();
		}
	}

	public class AsyncOperation
	{
	}
}
