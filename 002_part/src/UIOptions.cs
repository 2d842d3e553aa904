using UnityEngine;

/// <summary>
/// The options screen of the main menu; its controls button opens the controls screen.
/// </summary>
public class UIOptions : Menu
{
	public static UIOptions instance;
	
	public UIButton controls;
	public UIButton back;
	
	/// <summary>
	/// Builds the screen once and shows it.
	/// </summary>
	public static void Create()
	{
		if (instance == null)
		{
			instance = Generator.UI.CreateImmediate("ui_options", "GameModeMainMenu", "ui_options", null, Vector3.zero, Quaternion.identity).GetComponent<UIOptions>();
		}
		instance.Visibility = true;
		// The main menu leaves Escape to this screen (and the controls screen) while it is open.
		GameModeMainMenu.state = GameModeMainMenu.GameModeMainMenuState.None;
	}
	
	public override void Awake()
	{
		base.Awake();
		controls.SetInputDelegate(Controls);
		back.SetInputDelegate(Back);
	}
	
	private void Controls(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			SoundManager.Play("TAP");
			Visibility = false;
			UIControls.Create();
		}
	}
	
	private void Back(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			SoundManager.Play("TAP");
			Visibility = false;
			GameModeMainMenu.state = GameModeMainMenu.GameModeMainMenuState.Truck;
		}
	}
}
