using UnityEngine;

public enum SoundGroup
{
	MainMenu
}

/// <summary>
/// Plays the game's sounds. Audio is not part of this program, so each request is logged.
/// </summary>
public class SoundManager
{
	public static SoundManager instance = new SoundManager();
	
	private bool initialised;
	
	/// <summary>
	/// Prepares the sound system once; later calls do nothing.
	/// </summary>
	public void Initialise()
	{
		if (!initialised)
		{
			initialised = true;
			Debug.Log("SoundManager: Initialise");
		}
	}
	
	public static void Load(SoundGroup group)
	{
		Debug.Log("SoundManager: Load " + group);
	}
	
	public static void Play(string sound)
	{
		Debug.Log("SoundManager: Play " + sound);
	}
}
