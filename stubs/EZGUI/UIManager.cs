// Replacement for EZGUI's UIManager: the pointer hub. Keeps the pointer listeners and hands each
// event to them and to the control under the pointer. There is no ray casting: the host (the
// console player, the tests) says which control the pointer is on through Press, Release and Tap,
// and finds controls by name with FindControl.
using UnityEngine;

public class UIManager : MonoBehaviour
{
	private static UIManager s_instance;

	private PointerInfoDelegate mouseTouchListeners;

	/// <summary>
	/// The scene's UIManager; when there is none, one is created on a new GameObject "UIManager".
	/// </summary>
	public static UIManager instance
	{
		get
		{
			if (s_instance == null)
			{
				s_instance = FindObjectOfType(typeof(UIManager)) as UIManager;
			}
			if (s_instance == null)
			{
				s_instance = new GameObject("UIManager").AddComponent<UIManager>();
			}
			return s_instance;
		}
	}

	/// <summary>
	/// Adds a listener that sees every pointer event; adding one twice makes it run twice.
	/// </summary>
	public void AddMouseTouchPtrListener(PointerInfoDelegate del)
	{
		mouseTouchListeners += del;
	}

	/// <summary>
	/// Replaces all the listeners with this one; null removes them all.
	/// </summary>
	public void SetMouseTouchPtrListener(PointerInfoDelegate del)
	{
		mouseTouchListeners = del;
	}

	/// <summary>
	/// The pointer goes down on the target (null: on empty space).
	/// </summary>
	public void Press(IUIObject target)
	{
		Dispatch(POINTER_INFO.INPUT_EVENT.PRESS, target);
	}

	/// <summary>
	/// The pointer comes up without a tap (a RELEASE, not a TAP).
	/// </summary>
	public void Release(IUIObject target)
	{
		Dispatch(POINTER_INFO.INPUT_EVENT.RELEASE, target);
	}

	/// <summary>
	/// A press and a release on the target: PRESS, then TAP (the release of a tap is the TAP).
	/// </summary>
	public void Tap(IUIObject target)
	{
		Dispatch(POINTER_INFO.INPUT_EVENT.PRESS, target);
		Dispatch(POINTER_INFO.INPUT_EVENT.TAP, target);
	}

	/// <summary>
	/// The pointer listeners see the event first, then the target's input delegates.
	/// </summary>
	private void Dispatch(POINTER_INFO.INPUT_EVENT evt, IUIObject target)
	{
		if (target is Object && (Object)target == null)
		{
			target = null;
		}

		POINTER_INFO ptr = new POINTER_INFO();
		ptr.evt = evt;
		ptr.targetObj = target;

		if (mouseTouchListeners != null)
		{
			mouseTouchListeners(ptr);
		}

		if (target != null)
		{
			target.OnInput(ref ptr);
		}
	}

	/// <summary>
	/// The first live control of that GameObject name that could take a tap now: active in the
	/// hierarchy, not hidden, not DISABLED, and reachable by the pointer (a control with colliders,
	/// on it or its children, needs one of them enabled). Null when there is none.
	/// </summary>
	public static IUIObject FindControl(string name)
	{
		Object[] controls = FindObjectsOfType(typeof(ControlBase));
		foreach (Object o in controls)
		{
			ControlBase c = o as ControlBase;
			if (c != null && c.name == name && c.gameObject.activeInHierarchy && c.AcceptsInput && Reachable(c))
			{
				return c;
			}
		}
		return null;
	}

	private static bool Reachable(ControlBase c)
	{
		Collider[] colliders = c.GetComponentsInChildren<Collider>();
		return colliders.Length == 0 || System.Array.Exists(colliders, col => col.enabled);
	}
}
