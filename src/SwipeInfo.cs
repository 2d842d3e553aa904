using UnityEngine;

/// <summary>
/// A swipe: its speed in pixels per second and its direction.
/// </summary>
public class SwipeInfo
{
	public float speed;
	public Vector2 direction;
}
