using UnityEngine;

/// <summary>
/// The music player. Audio is not part of this program: it keeps the volume and the track it is
/// on, and logs each change.
/// </summary>
public class Jukebox
{
	public static Jukebox Instance = new Jukebox();
	
	/// <summary>
	/// Music volume from 0 to 100.
	/// </summary>
	public static float Volume = 100f;
	
	private int track = -1;
	
	public bool IsPlaying
	{
		get
		{
			return track >= 0;
		}
	}
	
	public void NextTrack()
	{
		track++;
		Debug.Log("Jukebox: track " + track + " at volume " + Volume);
	}
}
