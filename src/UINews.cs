/// <summary>
/// The news screen of the main menu.
/// </summary>
public class UINews : UIMainMenuScreen
{
	private static UINews instance;
	
	public static void Create()
	{
		instance = Open(instance, "ui_news");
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
}
