using UnityEngine;

/// <summary>
/// The truck's body, which sits on the chassis.
/// </summary>
public class TruckBody : MonoBehaviour
{
}
