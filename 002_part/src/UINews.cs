using UnityEngine;

/// <summary>
/// The news screen of the main menu.
/// </summary>
public class UINews : Menu
{
	private static UINews instance;
	
	public UIButton back;
	
	public static void Create()
	{
		if (instance == null)
		{
			instance = Generator.UI.CreateImmediate("ui_news", "GameModeMainMenu", "ui_news", null, Vector3.zero, Quaternion.identity).GetComponent<UINews>();
		}
		instance.Visibility = true;
		// The main menu leaves Escape to this screen (and the controls screen) while it is open.
		GameModeMainMenu.state = GameModeMainMenu.GameModeMainMenuState.None;
	}
	
	/// <summary>
	/// Closes the news when the main menu goes.
	/// </summary>
	public static void Cancel()
	{
		if (GameModeMainMenu.state == GameModeMainMenu.GameModeMainMenuState.None)
		{
			GameModeMainMenu.state = GameModeMainMenu.GameModeMainMenuState.Truck;
		}
		if (instance != null)
		{
			Destroy(instance.gameObject);
			instance = null;
		}
	}
	
	public override void Awake()
	{
		base.Awake();
		back.SetInputDelegate(Back);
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
