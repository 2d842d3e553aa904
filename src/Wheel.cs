using UnityEngine;

/// <summary>
/// One wheel, with the place it rests at.
/// </summary>
public class Wheel : MonoBehaviour
{
	public Transform originalPositionTransform;
}
