using UnityEngine;

/// <summary>
/// Game values fetched from the publisher's server, which is not part of this program.
/// </summary>
public static class GameVars
{
	public static void Retrieve()
	{
		Debug.Log("GameVars: Retrieve");
	}
}
