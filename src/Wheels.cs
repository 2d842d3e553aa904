using UnityEngine;

/// <summary>
/// The truck's four wheels.
/// </summary>
public class Wheels : MonoBehaviour
{
	public Wheel[] allWheels;
}
