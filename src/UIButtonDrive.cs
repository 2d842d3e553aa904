using UnityEngine;

/// <summary>
/// The on-screen driving controls, laid out for the chosen steering and throttle modes.
/// </summary>
public static class UIButtonDrive
{
	public static InputMode steering;
	public static InputMode throttle;
	
	public static void SetControls(InputMode steering, InputMode throttle)
	{
		UIButtonDrive.steering = steering;
		UIButtonDrive.throttle = throttle;
		Debug.Log("UIButtonDrive: steering " + steering + ", throttle " + throttle);
	}
}
