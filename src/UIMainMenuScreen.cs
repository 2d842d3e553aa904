using UnityEngine;

/// <summary>
/// A screen opened over the main menu (options, news, info). While it shows, the main menu leaves
/// Escape to it; its back button closes it and hands the main menu back its truck view.
/// </summary>
public class UIMainMenuScreen : Menu
{
	public UIButton back;
	
	/// <summary>
	/// Builds the view once, under the main menu's tag, and shows it.
	/// </summary>
	protected static T Open<T>(T screen, string view) where T : UIMainMenuScreen
	{
		if (screen == null)
		{
			screen = Generator.UI.CreateImmediate(view, "GameModeMainMenu", view, null, Vector3.zero, Quaternion.identity).GetComponent<T>();
		}
		screen.Visibility = true;
		GameModeMainMenu.state = GameModeMainMenu.GameModeMainMenuState.None;
		return screen;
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
