using System;
using UnityEngine;

/// <summary>
/// Reads the keyboard and mouse once a frame: each released key goes to the key delegates, and a
/// drag of the mouse, from press to release, to the swipe delegates with its speed and direction.
/// </summary>
public class InputBase
{
	public enum InputEvent
	{
		Released
	}
	
	public delegate void InputDelegate(KeyCode key, InputEvent evt);
	public delegate void SwipeDelegate(SwipeInfo swipe);
	
	private static readonly KeyCode[] keys = (KeyCode[])Enum.GetValues(typeof(KeyCode));
	
	private InputDelegate inputDelegate;
	private SwipeDelegate swipeDelegate;
	private Vector3 dragStart;
	private float dragTime;
	
	public virtual bool IsBase
	{
		get
		{
			return true;
		}
	}
	
	public void AddInputDelegate(InputDelegate del)
	{
		inputDelegate += del;
	}
	
	public void AddSwipeDelegate(SwipeDelegate del)
	{
		swipeDelegate += del;
	}
	
	/// <summary>
	/// Reads this frame's input; car is the truck it steers, null in the menus.
	/// </summary>
	public virtual void ManualUpdate(CarController car)
	{
		if (inputDelegate != null)
		{
			foreach (KeyCode key in keys)
			{
				if (Input.GetKeyUp(key))
				{
					inputDelegate(key, InputEvent.Released);
				}
			}
		}
		
		if (Input.GetMouseButtonDown(0))
		{
			dragStart = Input.mousePosition;
			dragTime = 0f;
		}
		else if (Input.GetMouseButton(0))
		{
			dragTime += Time.unscaledDeltaTime;
		}
		else if (Input.GetMouseButtonUp(0) && swipeDelegate != null)
		{
			Vector3 moved = Input.mousePosition - dragStart;
			SwipeInfo swipe = new SwipeInfo();
			swipe.direction = new Vector2(moved.x, moved.y).normalized;
			swipe.speed = moved.magnitude / Mathf.Max(dragTime, Time.unscaledDeltaTime);
			swipeDelegate(swipe);
		}
	}
}
