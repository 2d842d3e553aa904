using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of the tests: each starts the engine afresh on a new temporary data folder.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly string data = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

	protected GameTest()
	{
		Directory.CreateDirectory(data);
		Application.streamingAssetsPath = data;
		Application.persistentDataPath = data;
		Sqo.Siaqodb.ResetCache();
		Engine.Reset();
		Delayed.RemoveAll();
		GameModeMainMenu.state = GameModeMainMenu.GameModeMainMenuState.Truck;
		GameModeMachine.time = 0f;
		typeof(Store).GetField("OnProductListReceived", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		Store.editorPurchaseResult = Store.StoreResultEnum.Failed;
	}

	/// <summary>
	/// Starts the game as the player does and runs frames until the main menu takes taps.
	/// </summary>
	protected static void StartGame()
	{
		Program.StartScene();
		Engine.Frames(30);
	}

	/// <summary>
	/// Taps the visible control of that name, as the player's `tap`, then runs half a second.
	/// </summary>
	protected static void Tap(string name)
	{
		IUIObject control = UIManager.FindControl(name);
		Assert.True(control != null, "no visible control " + name);
		UIManager.instance.Tap(control);
		Engine.Frames(30);
	}

	protected static void Key(KeyCode key)
	{
		Input.ReleaseKey(key);
		Engine.Frames(30);
	}

	public void Dispose()
	{
		Exception[] errors = Engine.Exceptions.ToArray();
		Engine.Reset();
		Directory.Delete(data, true);
		Assert.Empty(errors);
	}
}
