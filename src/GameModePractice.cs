/// <summary>
/// Free practice on a level.
/// </summary>
public class GameModePractice : GameModeEvent
{
	public GameModePractice(int level, bool championship) : base(level, championship)
	{
	}
}
