// Stand-in for Unity's LayerMask: layer names mapped to fixed indexes 0..31; not the engine.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct LayerMask
	{
		private static readonly Dictionary<string, int> layers = new Dictionary<string, int>
		{
			{ "Default", 0 },
			{ "TransparentFX", 1 },
			{ "Ignore Raycast", 2 },
			{ "Water", 4 },
			{ "UI", 5 },
			{ "Wall", 8 },
			{ "TruckBody1", 9 },
			{ "UI3D", 10 }
		};

		private int mask;

		public int value
		{
			get
			{
				return mask;
			}
			set
			{
				mask = value;
			}
		}

		public static implicit operator int(LayerMask layerMask)
		{
			return layerMask.mask;
		}

		public static implicit operator LayerMask(int intVal)
		{
			LayerMask m = new LayerMask();
			m.mask = intVal;
			return m;
		}

		/// <summary>
		/// The built-in names and "Wall", "TruckBody1", "UI3D" have fixed layers; any other name gets a
		/// stable layer in 11..31 derived from its characters.
		/// </summary>
		public static int NameToLayer(string layerName)
		{
			if (layerName is null)
			{
				return -1;
			}
			int layer;
			if (layers.TryGetValue(layerName, out layer))
			{
				return layer;
			}
			uint hash = 2166136261;
			foreach (char c in layerName)
			{
				hash = (hash ^ c) * 16777619;
			}
			return 11 + (int)(hash % 21);
		}

		public static string LayerToName(int layer)
		{
			foreach (KeyValuePair<string, int> pair in layers)
			{
				if (pair.Value == layer)
				{
					return pair.Key;
				}
			}
			return string.Empty;
		}

		public static int GetMask(params string[] layerNames)
		{
			int m = 0;
			foreach (string n in layerNames)
			{
				int layer = NameToLayer(n);
				if (layer >= 0)
				{
					m |= 1 << layer;
				}
			}
			return m;
		}
	}
}
