using UnityEngine;

/// <summary>
/// A behaviour that stops while the game is paused: GameModeMachine.Pause disables it and
/// enables it again on resume.
/// </summary>
public class Pausable : MonoBehaviour
{
	public void OnPause()
	{
		enabled = false;
	}
	
	public void OnUnpause()
	{
		enabled = true;
	}
}
