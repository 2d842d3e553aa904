/// <summary>
/// One state of the game, driven by GameModeMachine: Session and Open when it becomes the mode,
/// ManualUpdate every frame, Close when the next mode takes over.
/// </summary>
public abstract class GameModeBase
{
	public delegate void GameModeLoaded(int skipFrames);
	public delegate void GameModeProgress(float progress);
	
	/// <summary>
	/// Raised by the mode once it has loaded; the machine hides the loading info skipFrames later.
	/// </summary>
	public GameModeLoaded gameModeLoaded;
	public GameModeProgress gameModeProgress;
	
	/// <summary>
	/// How many modes were entered this session.
	/// </summary>
	public static int sessionVisit;
	
	public abstract void Session();
	public abstract void Open(GameModeMachine m);
	public abstract void Close(GameModeMachine m);
	public abstract void ManualUpdate(GameModeMachine m);
	
	public virtual void ManualFixedUpdate(GameModeMachine m)
	{
	}
	
	public virtual void Refresh()
	{
	}
}
