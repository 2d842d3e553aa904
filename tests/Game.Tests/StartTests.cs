/*
 * Checks the game's start-up and its shared services: the main menu on a fresh profile, a mode
 * switch under the loading overlay, pausing, saving the profile on pause and quit, and Delayed
 * calls. Several tests step the engine one frame at a time because each assert depends on what has
 * happened by that frame.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void FreshStartOpensTheMainMenuAndKeepsTheProfile()
	{
		StartGame();

		Assert.IsType<GameModeMainMenu>(GameModeMachine.Instance.Mode);
		Assert.Null(MenuLoading.Instance);
		Assert.True(MainMenu.Instance.Visibility);
		Assert.Equal("FIRESTONE 2010", MainMenu.Instance.truck_name.Text);
		Assert.Equal(150000, Database.Profile.cash);

		// Restarts through Program.StartScene instead of StartGame, and the changed cash must
		// survive.
		Database.Profile.cash = 1234;
		Engine.Quit();
		Engine.Reset();
		Sqo.Siaqodb.ResetCache();
		Program.StartScene();
		Engine.Frames(30);

		Assert.Equal(1234, Database.Profile.cash);
		Assert.IsType<GameModeMainMenu>(GameModeMachine.Instance.Mode);
	}

	[Fact]
	public void ModeSwitchShowsLoadingClosesTheOldModeAndHidesTheInfoOnceLoaded()
	{
		StartGame();
		GameModeMachine.Instance.Mode = new GameModePractice(1, false);
		Menu info = GameObject.Find("ui_confirm_info").GetComponent<Menu>();
		Assert.Equal("LOADING...", info.GetText("ui_confirm_info/message").Text);
		Assert.True(GameModeMachine.Loading);

		// Frame trace: after three frames the menu mode still runs. The fourth frame clears the
		// mode, the fifth destroys the menu and sets practice, and the info box hides two frames
		// later.
		Engine.Frames(3);
		Assert.IsType<GameModeMainMenu>(GameModeMachine.Instance.Mode);
		Engine.Frame();
		Assert.Null(GameModeMachine.Instance.Mode);
		Engine.Frame();
		Assert.Null(MainMenu.Instance);
		Assert.IsType<GameModePractice>(GameModeMachine.Instance.Mode);
		Assert.False(GameModeMachine.Loading);
		Assert.True(info.Visibility);
		Engine.Frames(2);
		Assert.False(info.Visibility);
	}

	[Fact]
	public void PauseStopsTimeAndUpdatesAndTellsThePausables()
	{
		StartGame();
		Pausable pausable = new GameObject("pausable").AddComponent<Pausable>();
		int updates = 0;
		GameModeMachine.GameModeMachineUpdate count = () => updates++;
		GameModeMachine.AddUpdate(count);
		// Adding the same delegate twice still counts only once per frame.
		GameModeMachine.AddUpdate(count);
		Engine.Frame();
		Assert.Equal(1, updates);

		GameModeMachine.Pause(true);
		float time = GameModeMachine.time;
		Engine.Frames(10);
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(time, GameModeMachine.time);
		Assert.Equal(1, updates);
		Assert.False(pausable.enabled);

		GameModeMachine.Pause(false);
		GameModeMachine.RemoveUpdate(count);
		Engine.Frames(10);
		Assert.True(GameModeMachine.time > time);
		Assert.Equal(1, updates);
		Assert.True(pausable.enabled);
	}

	[Fact]
	public void ApplicationPauseSavesTheProfileAndQuitClosesTheStore()
	{
		StartGame();
		Database.Profile.cash = 99;
		Engine.Pause(true);
		// Application pause must write the profile to the External store, which is read here
		// through a second connection.
		Assert.Equal(99, new Sqo.Siaqodb(data + "/Database/External/").Cast<GameEntities.Profile>().First().cash);

		Database.Profile.cash = 77;
		Engine.Quit();
		// After quit the shared store is closed, so using it throws. Clearing the cache lets a new
		// connection open it.
		Assert.Throws<System.InvalidOperationException>(() => Database.SIAQODB.Count<GameEntities.Profile>());
		Sqo.Siaqodb.ResetCache();
		Assert.Equal(77, new Sqo.Siaqodb(data + "/Database/External/").Cast<GameEntities.Profile>().First().cash);
	}

	[Fact]
	public void DelayedCallsRunAfterTheirTimeOrFramesUnlessRemoved()
	{
		string ran = string.Empty;
		System.Action<int> load = i => ran += "L" + i;
		// Trace: S fires after 2 frames. Tag b drops X and RemoveAll(load) drops L1 and L2. L3,
		// due at 0.05s, runs before T at 0.1s, giving SL3T.
		Delayed.Skip(() => ran += "S", 2, "a");
		Delayed.Add(() => ran += "T", 0.1f, "a");
		Delayed.Add(() => ran += "X", 0.1f, "b");
		Delayed.Add(load, 1, 0.05f, "a");
		Delayed.Add(load, 2, 0.05f, "a");
		Delayed.RemoveAll("b");
		Delayed.RemoveAll(load);
		Delayed.Add(load, 3, 0.05f, "a");
		Engine.Frames(2);
		Assert.Equal("S", ran);
		Engine.Frames(10);
		Assert.Equal("SL3T", ran);

		Delayed.Add(() => ran += "Y", 0.1f, "c");
		// With no argument, every pending call is dropped, so Y never runs.
		Delayed.RemoveAll();
		Engine.Frames(10);
		Assert.Equal("SL3T", ran);
	}
}
