using UnityEngine;

/// <summary>
/// Reports how many objects are loaded, to watch for leaks when trucks are swapped.
/// </summary>
public static class ResourceChecker
{
	public static void Report()
	{
		Debug.Log("ResourceChecker: " + Object.FindObjectsOfType(typeof(GameObject)).Length + " objects");
	}
}
