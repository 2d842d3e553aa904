using UnityEngine;

/// <summary>
/// The loading screen shown until the first game mode has opened.
/// </summary>
public class MenuLoading : Menu
{
	public static MenuLoading Instance
	{
		get
		{
			return (MenuLoading)FindObjectOfType(typeof(MenuLoading));
		}
	}
}
