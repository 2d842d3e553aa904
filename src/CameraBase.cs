using UnityEngine;

/// <summary>
/// Base of the game's cameras: the target and how fast and how far the camera may turn about it,
/// the field of view it eases to, and the height above the target it looks at.
/// </summary>
public class CameraBase : MonoBehaviour
{
	public Transform target;
	public float xSpeed = 250f;
	public float ySpeed = 120f;
	public float xMinLimit = -360f;
	public float xMaxLimit = 360f;
	public float yMinLimit = -20f;
	public float yMaxLimit = 80f;
	public float defaultFov = 60f;
	public float originalFov = 60f;
	public float zoomSpeed = 10f;
	public Camera selectedCamera;
	
	/// <summary>
	/// False while a press on a UI control keeps the camera from turning.
	/// </summary>
	public bool allowRotation = true;
	
	/// <summary>
	/// The time step of this frame's movement.
	/// </summary>
	public float deltaTime;
	
	/// <summary>
	/// How far above the target the camera looks.
	/// </summary>
	public float LookAtHeight;
	
	public Vector3 LookAtVector
	{
		get
		{
			return new Vector3(0f, LookAtHeight, 0f);
		}
	}
	
	/// <summary>
	/// Switches the camera and its behaviour on or off together.
	/// </summary>
	public bool Enabled
	{
		get
		{
			return enabled;
		}
		
		set
		{
			enabled = value;
			selectedCamera.enabled = value;
		}
	}
	
	public virtual void Awake()
	{
		selectedCamera = GetComponent<Camera>();
	}
	
	public virtual void Start()
	{
		selectedCamera.fieldOfView = defaultFov;
	}
	
	/// <summary>
	/// Lets the camera turn again.
	/// </summary>
	public virtual void Reset()
	{
		allowRotation = true;
	}
	
	/// <summary>
	/// Looks at the target from where the camera is.
	/// </summary>
	public virtual void LateUpdate()
	{
		if (target)
		{
			transform.LookAt(target.position + LookAtVector);
		}
	}
	
	/// <summary>
	/// Brings the angle within one turn either way, then within min and max.
	/// </summary>
	public float ClampAngle(float angle, float min, float max)
	{
		if (angle < -360f)
		{
			angle += 360f;
		}
		if (angle > 360f)
		{
			angle -= 360f;
		}
		return Mathf.Clamp(angle, min, max);
	}
	
	/// <summary>
	/// Widens or narrows the view the camera eases to with the mouse wheel.
	/// </summary>
	public void UpdateZoom()
	{
		float wheel = Input.GetAxis("Mouse ScrollWheel");
		if (wheel != 0f)
		{
			defaultFov = Mathf.Clamp(defaultFov - wheel * zoomSpeed, 20f, 90f);
		}
	}
}
