// Replacement for EZGUI's IUIObject and IUIListObject: what every control offers to the pointer
// code (its object, its name and its input delegates) and what a scroll list item adds.
using UnityEngine;

public interface IUIObject
{
	/// <summary>
	/// The GameObject's name; the game dispatches taps on it.
	/// </summary>
	string name { get; set; }

	GameObject gameObject { get; }

	Transform transform { get; }

	void AddInputDelegate(EZInputDelegate del);

	void RemoveInputDelegate(EZInputDelegate del);

	void SetInputDelegate(EZInputDelegate del);

	/// <summary>
	/// Delivers one event to the control (UIManager calls this).
	/// </summary>
	void OnInput(ref POINTER_INFO ptr);
}

public interface IUIListObject : IUIObject
{
	/// <summary>
	/// Position in the UIScrollList that holds the item; -1 while in none.
	/// </summary>
	int Index { get; set; }
}
