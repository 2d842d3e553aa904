// Replacement for EZGUI's UIButton: a control with a state (a DISABLED button takes no input), an
// optional label, and a method invoked by name on a tap after the input delegates.
using System.Reflection;
using UnityEngine;

public class UIButton : ControlBase
{
	public enum CONTROL_STATE
	{
		NORMAL,
		OVER,
		ACTIVE,
		DISABLED
	}

	/// <summary>
	/// On a tap, after the input delegates, methodToInvoke is called on this script when both are set.
	/// </summary>
	public MonoBehaviour scriptWithMethodToInvoke;
	public string methodToInvoke = "";

	/// <summary>
	/// The label; optional. Hiding the button hides it too.
	/// </summary>
	public SpriteText spriteText;

	protected CONTROL_STATE state = CONTROL_STATE.NORMAL;
	private string text = "";
	private bool started;

	public CONTROL_STATE controlState
	{
		get { return state; }
	}

	/// <summary>
	/// Public and safe to call more than once, as the game calls it before setting a state.
	/// </summary>
	public void Start()
	{
		if (started)
		{
			return;
		}
		started = true;

		if (spriteText != null)
		{
			spriteText.Hide(hidden);
		}
	}

	public void SetControlState(CONTROL_STATE s)
	{
		state = s;
	}

	public override void Hide(bool tf)
	{
		base.Hide(tf);
		if (spriteText != null)
		{
			spriteText.Hide(tf);
		}
	}

	public override bool AcceptsInput
	{
		get { return base.AcceptsInput && state != CONTROL_STATE.DISABLED; }
	}

	public override void OnInput(ref POINTER_INFO ptr)
	{
		if (!AcceptsInput)
		{
			return;
		}

		if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
		{
			state = CONTROL_STATE.ACTIVE;
		}
		else if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP || ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE)
		{
			state = CONTROL_STATE.NORMAL;
		}

		base.OnInput(ref ptr);

		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP && scriptWithMethodToInvoke != null && !string.IsNullOrEmpty(methodToInvoke))
		{
			InvokeByName(scriptWithMethodToInvoke, methodToInvoke);
		}
	}

	/// <summary>
	/// Calls the parameterless method of that name, public or not, declared on the script's type
	/// or a base of it.
	/// </summary>
	private static void InvokeByName(MonoBehaviour script, string method)
	{
		for (System.Type t = script.GetType(); t != null; t = t.BaseType)
		{
			MethodInfo m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, System.Type.EmptyTypes, null);
			if (m != null)
			{
				m.Invoke(script, null);
				return;
			}
		}
		Debug.Log("UIButton: " + script.GetType().Name + " has no method " + method);
	}
}
