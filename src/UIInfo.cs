/// <summary>
/// The info screen of the main menu, with the credits.
/// </summary>
public class UIInfo : UIMainMenuScreen
{
	private static UIInfo instance;
	
	public static void Create()
	{
		instance = Open(instance, "ui_info");
	}
}
