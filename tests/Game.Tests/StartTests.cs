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

		Database.Profile.cash = 1234;
		Engine.Quit();
		Engine.Reset();
		Sqo.Siaqodb.ResetCache();
		Program.StartScene();
		Engine.Frames(30);

		Assert.Equal(1234, Database.Profile.cash);
		Assert.IsType<GameModeMainMenu>(GameModeMachine.Instance.Mode);
	}
}
