using UnityEngine;
using InternalEntities;

/// <summary>
/// Base of the modes that run one event on a level. The races themselves are not part of this
/// program: the mode takes its level, reports itself loaded, and Escape goes back to the main
/// menu on that level.
/// </summary>
public abstract class GameModeEvent : GameModeBase
{
	protected int level;
	protected bool championship;
	
	protected GameModeEvent(int level, bool championship)
	{
		this.level = level;
		this.championship = championship;
	}
	
	public override void Session()
	{
		sessionVisit++;
	}
	
	public override void Open(GameModeMachine m)
	{
		LevelInfo info;
		Database.Level(level, out info);
		LevelInfo.Current = info;
		Debug.Log(GetType().Name + ": level " + level);
		gameModeLoaded(1);
	}
	
	public override void Close(GameModeMachine m)
	{
		Generator.UI.ClearAllFromType(GetType().Name);
	}
	
	public override void ManualUpdate(GameModeMachine m)
	{
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			GameModeMachine.Instance.Mode = new GameModeMainMenu(Database.Profile.truck, LevelInfo.Current, null);
		}
	}
}
