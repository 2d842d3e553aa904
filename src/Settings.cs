using UnityEngine;

/// <summary>
/// Layout values of the game's scenes.
/// </summary>
public class Settings
{
	public class UISettings
	{
		/// <summary>
		/// Where the truck selection sits from the UI camera.
		/// </summary>
		public Vector3 TruckSelectionPosition = Vector3.zero;
	}
	
	public static Settings Instance = new Settings();
	
	public UISettings UI = new UISettings();
}
