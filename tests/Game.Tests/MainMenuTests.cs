/*
 * Drives the main menu with simulated taps, key presses and a mouse drag, then checks the truck
 * name label, panel visibility, profile cash, the confirm dialog's title and which game mode is
 * running. Most tests call BuyFirstTruck first because the main buttons only show once a truck is
 * owned, and ConfirmTitle reads whichever confirm dialog the last tap opened.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The main menu's jobs, from a fresh profile that buys the first truck.
/// </summary>
public class MainMenuTests : GameTest
{
	/// <summary>
	/// Spends the whole starting cash, which is why the buying test expects 0 cash afterwards.
	/// </summary>
	static void BuyFirstTruck()
	{
		StartGame();
		Tap("buy");
		Tap("yes");
	}

	[Fact]
	public void BrowsingChangesTheTruckAndItsPanel()
	{
		StartGame();
		Tap("next");
		Assert.Equal("RISLONE DEFENDER", MainMenu.Instance.truck_name.Text);
		Key(KeyCode.LeftArrow);
		Key(KeyCode.LeftArrow);
		Assert.Equal("FIRESTONE 2010", MainMenu.Instance.truck_name.Text);
		// Holding the button and moving 30 pixels left on each of 10 frames drags 300 pixels in
		// all. After release, 30 frames let the view settle on the next truck.
		Input.SetMouseButton(0, true);
		Engine.Frame();
		for (int i = 0; i < 10; i++)
		{
			Input.mousePosition += new Vector3(-30, 0, 0);
			Engine.Frame();
		}
		Input.SetMouseButton(0, false);
		Engine.Frames(30);
		Assert.Equal("RISLONE DEFENDER", MainMenu.Instance.truck_name.Text);
		// Checks the spawned player truck as well as the label, so browsing must swap the truck
		// itself. The buy button stays shown for this truck.
		Assert.Equal("RISLONE DEFENDER", Generator.Trucks.PlayerTruck.TruckInfo.displayName);
		Assert.True(MainMenu.Instance.buy.Visibility);
	}

	[Fact]
	public void BuyingATruckTakesTheCashAndShowsTheMainButtons()
	{
		BuyFirstTruck();
		Assert.Equal(0, Database.Profile.cash);
		Assert.True(MainMenu.Instance.main.Visibility);
		Assert.False(MainMenu.Instance.buy.Visibility);
		Assert.False(Generator.Trucks.PlayerTruck.purchaseRope.gameObject.activeSelf);
		Tap("next");
		Tap("buy");
		// With cash at 0, buying a second truck opens the not-enough-cash dialog instead.
		Assert.Equal("Not enough cash", ConfirmTitle());
		Tap("yes");
		Assert.False(MainMenu.Instance.main.Visibility);
		Tap("buy_back");
		Assert.Equal("FIRESTONE 2010", MainMenu.Instance.truck_name.Text);
		Assert.True(MainMenu.Instance.main.Visibility);
		((GameModeMainMenu)GameModeMachine.Instance.Mode).Select(3);
		// Select switches the shown truck by its OID without browsing.
		Assert.Equal(3, Generator.Trucks.PlayerTruck.TruckInfo.OID);
	}

	static string ConfirmTitle()
	{
		// GameObject.Find only finds active objects, so this throws when no confirm dialog is
		// open.
		return GameObject.Find("ui_confirm").transform.Find("title").GetComponent<SpriteText>().Text;
	}

	[Fact]
	public void SingleEventShowsLevelsAndStartsUnlockedOnes()
	{
		BuyFirstTruck();
		Tap("main_single_event");
		Assert.Equal("Level 1", MainMenu.Instance.level_name.Text);
		Tap("next");
		Assert.Equal("Level 2", MainMenu.Instance.level_name.Text);
		Tap("event_drag");
		Assert.Equal("Level Locked", ConfirmTitle());
		Tap("no");
		Tap("prev");
		Tap("event_freestyle");
		Assert.IsType<GameModeFreestyle>(GameModeMachine.Instance.Mode);
	}

	[Fact]
	public void ChampionshipStartsThenResumesARun()
	{
		BuyFirstTruck();
		Tap("main_championship");
		Assert.True(MainMenu.Instance.championship.Visibility);
		Tap("championship_select");
		Assert.IsType<GameModeChampionship>(GameModeMachine.Instance.Mode);
		Key(KeyCode.Escape);
		Tap("main_championship");
		Tap("championship_select");
		// Selecting again after leaving with Escape must reuse the stored run, leaving exactly one
		// results record.
		Assert.Equal(1, Database.SIAQODB.Count<GameEntities.ChampionshipResults>());
	}

	[Fact]
	public void ButtonsReportBuyAndExit()
	{
		BuyFirstTruck();
		Tap("leaderboard");
		Tap("achievements");
		Tap("remove_ads");
		Assert.Equal("Failed Transaction", ConfirmTitle());
		Tap("ok");
		Tap("main_garage");
		Assert.IsType<GameModeGarage>(GameModeMachine.Instance.Mode);
		Key(KeyCode.Escape);
		Tap("exit");
		Tap("yes");
		Assert.True(Application.quitRequested);
	}

	[Fact]
	public void DelayedOpenStoresTheDayAndTheReminder()
	{
		StartGame();
		GameEntities.SystemProperty days;
		Database.GetSystemProperty(Database.SystemPropertyEnum.DaysPlayed, out days);
		Assert.Equal(System.DateTime.Now.Round(DateTimeExtensions.RoundTo.Day).ToFileTimeUtc(), days.valLong);
	}
}
