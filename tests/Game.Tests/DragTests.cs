/*
 * Drives the game through its main menu as a player would, with taps and key releases, and checks
 * the event modes it opens. The helpers chain: BuyTruck starts the game and buys the first truck,
 * StartDrag then opens the drag event, and AssertBackOnLevelOne presses Escape and expects the
 * main menu's truck state on level 1. The drag tests step a fixed number of frames between
 * asserts, so each checked light stage and split state depends on those counts.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using L = UIDragLights.Lights;
using S = UIDragLights.Side;

/// <summary>
/// The event modes from the main menu, and the drag lights and HUD on the real ui_drag view.
/// </summary>
public class DragTests : GameTest
{
	static void BuyTruck()
	{
		StartGame();
		Tap("buy");
		Tap("yes");
	}

	static void StartDrag()
	{
		BuyTruck();
		Tap("main_single_event");
		Tap("event_drag");
		// Runs 60 frames after the event tap so that ui_drag is active and the right-hand light
		// has reached PreStage before the first assert.
		Engine.Frames(60);
	}

	static void AssertBackOnLevelOne()
	{
		Key(KeyCode.Escape);
		Assert.IsType<GameModeMainMenu>(GameModeMachine.Instance.Mode);
		Assert.Equal(GameModeMainMenu.GameModeMainMenuState.Truck, GameModeMainMenu.state);
		Assert.Equal(1, InternalEntities.LevelInfo.Current.OID);
		// Reopens the event list so that the level_name label exists to be read.
		Tap("main_single_event");
		Assert.Equal("Level 1", GameObject.Find("level_name").GetComponent<SpriteText>().Text);
	}

	[Fact]
	public void DragOpensTheHudPrestagesAndEscapeReturnsToTheLevel()
	{
		StartDrag();
		Assert.IsType<GameModeDrag>(GameModeMachine.Instance.Mode);
		Assert.True(Menu.IsActive("ui_drag"));
		UIDragLights lights = UIDrag.Instance.dragLights;
		Assert.Equal(L.PreStage, lights.stageInfo.stage[(int)S.Right]);
		Vector3 shown = lights.GetComponent<EZScreenPlacement>().screenPos;
		// Sixty frames is about one second, since Tap treats 30 frames as half a second, so the
		// 0.5-second hide finishes. For a shown position (x, y, z), the hidden one must be (x −
		// 110, y, z − 1).
		lights.Hide(0f, 0.5f);
		Engine.Frames(60);
		Assert.Equal(shown - new Vector3(110, 0, 1), lights.GetComponent<EZScreenPlacement>().screenPos);
		AssertBackOnLevelOne();
	}

	[Fact]
	public void FreestyleAndPracticeOpenTheirModeAndReturnToTheLevel()
	{
		BuyTruck();
		Tap("main_single_event");
		Tap("event_freestyle");
		Assert.IsType<GameModeFreestyle>(GameModeMachine.Instance.Mode);
		AssertBackOnLevelOne();
		Tap("event_practice");
		Assert.IsType<GameModePractice>(GameModeMachine.Instance.Mode);
		AssertBackOnLevelOne();
	}

	[Fact]
	public void ChampionshipRunIsResumedAndAsksAfterATruckChange()
	{
		BuyTruck();
		Tap("main_championship");
		Tap("championship_select");
		Assert.IsType<GameModeChampionship>(GameModeMachine.Instance.Mode);
		Key(KeyCode.Escape);
		Assert.IsType<GameModeMainMenu>(GameModeMachine.Instance.Mode);
		// Entering and leaving the championship must leave exactly one results record.
		int runs = Database.SIAQODB.Count<GameEntities.ChampionshipResults>();
		Assert.Equal(1, runs);
		// Switching to truck 2 makes the next championship select ask for confirmation. After yes,
		// the run resumes on truck 1 and no second results record is made.
		Database.Profile.truck = 2;
		Database.SetUnlockedTruck(2);
		Tap("main_championship");
		Tap("championship_select");
		Assert.True(Menu.IsActive("ui_confirm"));
		Tap("yes");
		Assert.IsType<GameModeChampionship>(GameModeMachine.Instance.Mode);
		Assert.Equal(1, Database.Profile.truck);
		Assert.Equal(1, Database.SIAQODB.Count<GameEntities.ChampionshipResults>());
	}

	[Fact]
	public void LightsStageReadySetGoOnTheirClockAndStopOnDisqualified()
	{
		StartDrag();
		UIDragLights lights = UIDrag.Instance.dragLights;
		List<string> heard = new List<string>();
		lights.AddLightChangedDelegate((side, light) => heard.Add(side + " " + light));
		float started = lights.stageInfo.startedStaging;
		// Forty-eight frames is about 0.8 s, so the earned BHP should be about 800. It equals the
		// milliseconds since staging began, and the range allows for frame timing.
		Engine.Frames(48);
		lights.Staged(S.Right);
		int bhp = lights.stageInfo.earntBhp[(int)S.Right];
		Assert.Equal(Mathf.RoundToInt((GameModeMachine.time - started) * 1000), bhp);
		Assert.InRange(bhp, 790, 1400);
		Assert.Equal("+" + bhp + " BHP!", UIDrag.Instance.GetText("ui_drag/ui_drag_lights/desc_bhp_gained").Text);
		Assert.StartsWith("STAGED IN ", UIDrag.Instance.GetText("ui_drag/ui_drag_lights/desc_staged").Text);
		// Staging the right side again adds no second "Right Staged" to the list asserted below.
		lights.Staged(S.Right);
		lights.Staged(S.Left);
		// After both sides stage, the lights are still Staged at 85 frames and Ready by 95. Then
		// each of Set and Go follows 62 frames later.
		Engine.Frames(85);
		Assert.Equal(L.Staged, lights.stageInfo.stage[0]);
		Engine.Frames(10);
		Assert.Equal(L.Ready, lights.stageInfo.stage[0]);
		Engine.Frames(62);
		Assert.Equal(L.Set, lights.stageInfo.stage[1]);
		Engine.Frames(62);
		Assert.Equal(L.Go, lights.stageInfo.stage[1]);
		Assert.Equal(new[] { "Right Staged", "Left Staged", "Left Ready", "Right Ready", "Left Set", "Right Set", "Left Go", "Right Go" }, heard.ToArray());

		// Disqualifying one side after both have staged stops the sequence, so after 120 frames
		// the other side is still Staged.
		lights.Reset();
		lights.Stage(S.Left, L.Staged);
		lights.Stage(S.Right, L.Staged);
		lights.Stage(S.Left, L.Disqualified);
		Engine.Frames(120);
		Assert.Equal(L.Staged, lights.stageInfo.stage[1]);
	}

	[Fact]
	public void SplitBlocksUpdatesForASecondAndAHalfAndResetClears()
	{
		StartDrag();
		UIDrag hud = UIDrag.Instance;
		// A split freezes further updates. The flag is still false at 80 frames, about 1.33 s, and
		// true by 100 frames, about 1.67 s, which brackets 1.5 s.
		hud.DisplaySplit("1.234");
		Assert.Equal("1.234", hud.split.Text);
		Assert.False(hud.dragSplits.allowSplitUpdate);
		Engine.Frames(80);
		Assert.False(hud.dragSplits.allowSplitUpdate);
		Assert.Equal(Vector3.one, hud.split.transform.localScale);
		Engine.Frames(20);
		Assert.True(hud.dragSplits.allowSplitUpdate);
		// Filling the time text gives Reset something to clear.
		hud.dragSplits.time.Text = "9.9";
		hud.Reset();
		Assert.Equal(string.Empty, hud.split.Text);
		Assert.Equal(string.Empty, hud.dragSplits.time.Text);
		Assert.Equal(L.None, hud.dragLights.stageInfo.stage[0]);
		Assert.Equal("TIME", hud.GetText("ui_drag/ui_drag_splits/label_time").Text);
	}
}
