/*
 * Drives the options, controls, info, news and debug overlay screens through the normal game
 * start. It reads state from text labels and from whether a label's material is named highlight or
 * normal. Settings tests write values to the database or change them on screen, and Restart then
 * quits and boots again, so the screen must reload them from storage rather than memory. The debug
 * test reads the overlay's drawn GUI calls as a list of "kind: text" strings.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Options, the controls screen, info with credits, news and the debug overlay, through the real start.
/// </summary>
public class ScreenTests : GameTest
{
	/// <summary>
	/// Clearing the Siaqodb cache between quit and start makes the new session read saved values
	/// back rather than reuse cached objects.
	/// </summary>
	static void Restart()
	{
		Engine.Quit();
		Engine.Reset();
		Sqo.Siaqodb.ResetCache();
		StartGame();
	}

	static string ControlsText(string path)
	{
		return UIControls.instance.GetText("ui_controls/controls/" + path).Text;
	}

	static void OpenControls()
	{
		Tap("options");
		Tap("controls");
	}

	[Fact]
	public void OptionsOpensControlsAndClosesWithBack()
	{
		StartGame();
		Tap("options");
		Assert.True(Menu.IsActive("ui_options"));
		Tap("options_back");
		Assert.False(Menu.IsActive("ui_options"));
		// Opening controls replaces options rather than stacking on top of it.
		OpenControls();
		Assert.True(Menu.IsActive("ui_controls"));
		Assert.False(Menu.IsActive("ui_options"));
	}

	[Fact]
	public void ControlsShowWhatIsSaved()
	{
		StartGame();
		// The values are saved before the screen opens, so it must read them on open.
		// Accelerometer steering shows as TILT with tilt highlighted, and the false vibration flag
		// highlights off.
		Database.SetSystemProperty(Database.SystemPropertyEnum.SteeringMode, (int)InputMode.Accelerometer);
		Database.SetSystemProperty(Database.SystemPropertyEnum.ThrottleMode, (int)InputMode.Tap);
		Database.SetSystemProperty(Database.SystemPropertyEnum.VibrationEnabled, false);
		Database.SetSystemProperty(Database.SystemPropertyEnum.SteeringSensitivty, 0.75f);
		OpenControls();
		Assert.Equal("TILT", ControlsText("change_type/title"));
		Assert.Equal("highlight", UIControls.instance.GetText("ui_controls/select/tilt/title").renderer.material.name);
		Assert.Equal("normal", UIControls.instance.GetText("ui_controls/select/tap/title").renderer.material.name);
		Assert.Equal("highlight", UIControls.instance.GetText("ui_controls/controls/vibration/off").renderer.material.name);
		Assert.Equal(0.75f, UIControls.instance.transform.Find("controls/sensitivity/slider").GetComponent<UISlider>().Value);
	}

	[Fact]
	public void PickingATypeSavesItAndSurvivesARestart()
	{
		StartGame();
		OpenControls();
		Tap("change_type");
		// Dual sets both steering and throttle to joystick mode.
		Tap("dual");
		Assert.Equal("JOYSTICKS", ControlsText("change_type/title"));
		Assert.Equal(InputMode.Joystick, UIButtonDrive.steering);
		Assert.Equal(InputMode.Joystick, UIButtonDrive.throttle);
		Restart();
		OpenControls();
		Assert.Equal("JOYSTICKS", ControlsText("change_type/title"));
	}

	[Fact]
	public void VibrationOffSavesTheFlagAndMovesTheHighlight()
	{
		StartGame();
		OpenControls();
		Tap("vibration_off");
		GameEntities.SystemProperty p;
		Database.GetSystemProperty(Database.SystemPropertyEnum.VibrationEnabled, out p);
		Assert.False(p.valBool);
		Assert.Equal("highlight", UIControls.instance.GetText("ui_controls/controls/vibration/off").renderer.material.name);
		Tap("change_type");
		Restart();
		OpenControls();
		// After the restart, the global vibration switch follows the saved false flag.
		Assert.False(Vibration.vibration);
		Tap("vibration_on");
		Database.GetSystemProperty(Database.SystemPropertyEnum.VibrationEnabled, out p);
		Assert.True(p.valBool);
		Assert.Equal("normal", UIControls.instance.GetText("ui_controls/controls/vibration/off").renderer.material.name);
	}

	[Fact]
	public void EscapeSavesTheSensitivityAndReturnsToOptions()
	{
		StartGame();
		OpenControls();
		// The slider is set directly. Escape alone must store the value and go back to options
		// without a confirm dialog.
		UIControls.instance.transform.Find("controls/sensitivity/slider").GetComponent<UISlider>().Value = 0.2f;
		Key(KeyCode.Escape);
		Assert.True(Menu.IsActive("ui_options"));
		Assert.False(Menu.IsActive("ui_controls"));
		Assert.False(Menu.IsActive("ui_confirm"));
		GameEntities.SystemProperty p;
		Database.GetSystemProperty(Database.SystemPropertyEnum.SteeringSensitivty, out p);
		Assert.Equal(0.2f, p.valFloat);
	}

	[Fact]
	public void InfoListsTheCreditsAndBackRestoresTheTruckView()
	{
		StartGame();
		Tap("info");
		Assert.Equal(GameModeMainMenu.GameModeMainMenuState.Info, GameModeMainMenu.state);
		UIScrollList list = GameObject.Find("ui_info").transform.Find("credits/list").GetComponent<UIScrollList>();
		// The credits list holds five entries, with credit_design first.
		Assert.Equal(5, list.Count);
		Assert.Equal("credit_design", list.GetItem(0).gameObject.name);
		Tap("info_back");
		Assert.False(Menu.IsActive("ui_info"));
		Assert.Equal(GameModeMainMenu.GameModeMainMenuState.Truck, GameModeMainMenu.state);
		// Back in the truck view, Escape opens the confirm dialog.
		Key(KeyCode.Escape);
		Assert.True(Menu.IsActive("ui_confirm"));
	}

	[Fact]
	public void NewsOpensStopsThePulseAndIsCancelledWithTheMainMenu()
	{
		StartGame();
		Tap("news");
		Assert.True(Menu.IsActive("ui_news"));
		// Opening news removes the pulsing ScaleInOut component from the news button.
		Assert.Null(MainMenu.Instance.btnNews.GetComponent<ScaleInOut>());
		Tap("news_back");
		Assert.False(Menu.IsActive("ui_news"));
		// News is left open while buying and entering the garage, and the mode change must remove
		// it.
		Tap("news");
		Tap("buy");
		Tap("yes");
		Tap("main_garage");
		Assert.Null(GameObject.Find("ui_news"));
	}

	[Fact]
	public void DebugOverlayListsLogsNewestFirstAndToggles()
	{
		// The reset comes before setting the debug flag so the fresh start sees it.
		Engine.Reset();
		Debug.isDebugBuild = true;
		StartGame();
		GUI.Click("Show");
		Engine.Frames(2);
		Assert.Contains("button: Hide", GUI.Drawn);
		// Etcetera starts above Flurry. The line under Etcetera is kept to show later that its
		// entries don't change.
		int etcetera = GUI.Drawn.IndexOf("label: Etcetera"), flurry = GUI.Drawn.IndexOf("label: Flurry");
		Assert.True(etcetera >= 0 && etcetera < flurry);
		string old = GUI.Drawn[etcetera + 1];
		// A Flurry log is not drawn on the next frame. After 70 more frames a new log is drawn,
		// and the Flurry section then moves above Etcetera.
		DebugHelper.FlurryLog("soon");
		Engine.Frame();
		Assert.DoesNotContain("label: soon", GUI.Drawn);
		Engine.Frames(70);
		DebugHelper.FlurryLog("later");
		Engine.Frame();
		Assert.True(GUI.Drawn.IndexOf("label: Flurry") < GUI.Drawn.IndexOf("label: Etcetera"));
		Assert.Contains("label: later", GUI.Drawn);
		Assert.Equal(old, GUI.Drawn[GUI.Drawn.IndexOf("label: Etcetera") + 1]);
		GUI.Click("Hide");
		Engine.Frames(2);
		Assert.Equal(new[] { "button: Show" }, GUI.Drawn.ToArray());
		// With no debug values, Show leaves the overlay hidden.
		UIDebug.Instance.debugValues.Clear();
		GUI.Click("Show");
		Engine.Frames(2);
		Assert.False(UIDebug.Instance.show);
	}
}
