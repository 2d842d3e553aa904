using UnityEngine;

/// <summary>
/// Lists the loaded textures in the log.
/// </summary>
public static class DebugList
{
	public static void Textures()
	{
		Debug.Log("DebugList: " + Object.FindObjectsOfType(typeof(Texture)).Length + " textures");
	}
}
