// Replacement for EZGUI's pointer types: POINTER_INFO (one input event as the controls and the
// pointer listeners see it) and the two delegates that receive it.

/// <summary>
/// Input delegate of a control; gets the event by reference, as EZGUI passes it.
/// </summary>
public delegate void EZInputDelegate(ref POINTER_INFO ptr);

/// <summary>
/// Pointer listener kept by UIManager; gets the event by value.
/// </summary>
public delegate void PointerInfoDelegate(POINTER_INFO ptr);

public struct POINTER_INFO
{
	public enum INPUT_EVENT
	{
		NO_CHANGE,
		PRESS,
		RELEASE,
		TAP,
		MOVE,
		DRAG
	}

	/// <summary>
	/// What happened. A press ends in either TAP (released on the control) or RELEASE, never both.
	/// </summary>
	public INPUT_EVENT evt;

	/// <summary>
	/// The control under the pointer; null when the pointer is over empty space.
	/// </summary>
	public IUIObject targetObj;
}
