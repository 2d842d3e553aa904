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
	}
}
