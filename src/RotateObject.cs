using UnityEngine;

/// <summary>
/// Turns its object about direction at speed degrees per second.
/// </summary>
public class RotateObject : MonoBehaviour
{
	public Vector3 direction;
	public float speed;
	
	private void Update()
	{
		transform.Rotate(direction.x * speed * Time.deltaTime, direction.y * speed * Time.deltaTime, direction.z * speed * Time.deltaTime);
	}
}
