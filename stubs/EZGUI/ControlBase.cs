// Replacement for EZGUI's ControlBase: the common base of the controls. Keeps the input delegate
// chain and the hidden flag; OnInput runs the chain unless the control takes no input.
using UnityEngine;

public abstract class ControlBase : MonoBehaviour, IUIObject
{
	protected EZInputDelegate inputDelegate;
	protected bool hidden;

	string IUIObject.name
	{
		get { return name; }
		set { name = value; }
	}

	GameObject IUIObject.gameObject
	{
		get { return gameObject; }
	}

	Transform IUIObject.transform
	{
		get { return transform; }
	}

	/// <summary>
	/// Adds a delegate to the chain; adding the same one twice makes it run twice.
	/// </summary>
	public void AddInputDelegate(EZInputDelegate del)
	{
		inputDelegate += del;
	}

	/// <summary>
	/// Removes one occurrence of the delegate; a delegate not in the chain is ignored.
	/// </summary>
	public void RemoveInputDelegate(EZInputDelegate del)
	{
		inputDelegate -= del;
	}

	/// <summary>
	/// Replaces the whole chain with this delegate (null clears it).
	/// </summary>
	public void SetInputDelegate(EZInputDelegate del)
	{
		inputDelegate = del;
	}

	public virtual void Hide(bool tf)
	{
		hidden = tf;
	}

	public bool IsHidden()
	{
		return hidden;
	}

	/// <summary>
	/// False while hidden; controls with a disabled state add to this.
	/// </summary>
	public virtual bool AcceptsInput
	{
		get { return !hidden; }
	}

	public virtual void OnInput(ref POINTER_INFO ptr)
	{
		if (!AcceptsInput)
		{
			return;
		}

		if (inputDelegate != null)
		{
			inputDelegate(ref ptr);
		}
	}
}
