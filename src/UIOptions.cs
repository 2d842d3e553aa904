/// <summary>
/// The options screen of the main menu; its controls button opens the controls screen.
/// </summary>
public class UIOptions : UIMainMenuScreen
{
	public static UIOptions instance;
	
	public UIButton controls;
	
	public static void Create()
	{
		instance = Open(instance, "ui_options");
	}
	
	public override void Awake()
	{
		base.Awake();
		controls.SetInputDelegate(Controls);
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
}
