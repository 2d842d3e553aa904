using UnityEngine;
using InternalEntities;

/// <summary>
/// A truck: its catalogue row, its parts, body, chassis and wheels, and the input that steers it.
/// </summary>
public class CarController : MonoBehaviour
{
	public TruckInfo TruckInfo;
	public TruckUpgrades TruckUpgrades;
	public TruckBody TruckBody;
	public TruckChassis TruckChassis;
	public Wheels Wheels;
	
	/// <summary>
	/// The rope around a truck that is not bought yet.
	/// </summary>
	public Transform purchaseRope;
	
	public InputBase inputController = new InputBase();
	
	public InputMode steeringMode;
	public InputMode throttleMode;
	public float steeringSensitivity = 0.5f;
	
	public void MoveTo(Vector3 position, Quaternion rotation)
	{
		transform.position = position;
		transform.rotation = rotation;
	}
	
	/// <summary>
	/// Settles every wheel back at its resting place.
	/// </summary>
	public void UpdateSuspension()
	{
		foreach (Wheel wheel in Wheels.allWheels)
		{
			wheel.transform.position = wheel.originalPositionTransform.position;
		}
	}
	
	/// <summary>
	/// Reads the saved steering and throttle modes and sensitivity, when reload is asked for.
	/// </summary>
	public void GetSteeringValues(bool reload)
	{
		if (reload)
		{
			bool vibration = Vibration.vibration;
			UIControls.Retrieve(ref steeringMode, ref throttleMode, ref steeringSensitivity, ref vibration);
		}
	}
}
