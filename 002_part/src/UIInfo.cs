using UnityEngine;

/// <summary>
/// The info screen of the main menu, with the credits.
/// </summary>
public class UIInfo : Menu
{
	private static UIInfo instance;
	
	public UIButton back;
	
	public static void Create()
	{
		if (instance == null)
		{
			instance = Generator.UI.CreateImmediate("ui_info", "GameModeMainMenu", "ui_info", null, Vector3.zero, Quaternion.identity).GetComponent<UIInfo>();
		}
		instance.Visibility = true;
	}
	
	public override void Awake()
	{
		base.Awake();
		back.SetInputDelegate(Back);
	}
	
	/// <summary>
	/// Closes the screen and hands the main menu back its truck view.
	/// </summary>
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
