// Replacement for EZGUI's UIListItemContainer: an item of a UIScrollList (a control that knows
// its place in the list).
public class UIListItemContainer : ControlBase, IUIListObject
{
	private int index = -1;

	public int Index
	{
		get { return index; }
		set { index = value; }
	}
}
