// Replacement for EZGUI's UISlider: holds its Value, kept between 0 and 1.
using UnityEngine;

public class UISlider : ControlBase
{
	private float value;

	public float Value
	{
		get { return value; }
		set { this.value = Mathf.Clamp(value, 0f, 1f); }
	}
}
