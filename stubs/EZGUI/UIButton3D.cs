// Replacement for EZGUI's UIButton3D: a button made of a 3D object. Keeps its input delegates and
// its own state; a DISABLED one takes no input.
public class UIButton3D : ControlBase
{
	public enum CONTROL_STATE
	{
		NORMAL,
		OVER,
		ACTIVE,
		DISABLED
	}

	protected CONTROL_STATE state = CONTROL_STATE.NORMAL;

	public override bool AcceptsInput
	{
		get { return base.AcceptsInput && state != CONTROL_STATE.DISABLED; }
	}
}
