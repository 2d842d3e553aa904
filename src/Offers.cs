using UnityEngine;

/// <summary>
/// The offer wall of an ad service, which is not part of this program: each call is logged.
/// </summary>
public static class Offers
{
	public static void DeactivateUI()
	{
		Debug.Log("Offers: DeactivateUI");
	}
	
	public static void CloseSession()
	{
		Debug.Log("Offers: CloseSession");
	}
}
