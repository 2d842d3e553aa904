/// <summary>
/// The touch screen input of a truck, steered and throttled in the chosen modes.
/// </summary>
public class InputiPhone : InputBase
{
	public InputMode steering;
	public InputMode throttle;
	
	public override bool IsBase
	{
		get
		{
			return false;
		}
	}
	
	public void SetSteeringMode(InputMode steering, InputMode throttle)
	{
		this.steering = steering;
		this.throttle = throttle;
	}
}
