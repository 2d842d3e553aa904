// Replacement for EZGUI's UIProgressBar: holds its Value (how full the bar is), kept between 0 and 1.
using UnityEngine;

public class UIProgressBar : ControlBase
{
	private float value;

	public float Value
	{
		get { return value; }
		set { this.value = Mathf.Clamp(value, 0f, 1f); }
	}
}
