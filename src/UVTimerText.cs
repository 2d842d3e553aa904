/// <summary>
/// A time shown on the drag HUD.
/// </summary>
public class UVTimerText : SpriteText
{
}
