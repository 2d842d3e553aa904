/// <summary>
/// A freestyle event on a level.
/// </summary>
public class GameModeFreestyle : GameModeEvent
{
	public GameModeFreestyle(int level, bool championship) : base(level, championship)
	{
	}
}
