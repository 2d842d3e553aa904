using UnityEngine;

/// <summary>
/// Pulses its object's scale to draw the eye, such as the news button's.
/// </summary>
public class ScaleInOut : MonoBehaviour
{
	public float amount = 0.1f;
	public float speed = 4f;
	
	private void Update()
	{
		transform.localScale = Vector3.one * (1f + amount * Mathf.Sin(Time.time * speed));
	}
}
