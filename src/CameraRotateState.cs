/// <summary>
/// What the garage camera does: orbit the truck, or zoom onto one part.
/// </summary>
public enum CameraRotateState
{
	Orbit,
	Zoom
}
