/// <summary>
/// How steering or throttle is given; stored as its number in the settings.
/// </summary>
public enum InputMode
{
	Tap,
	Joystick,
	Accelerometer
}
