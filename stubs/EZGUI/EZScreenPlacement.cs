// Replacement for EZGUI's EZScreenPlacement: holds the object's position in screen units
// (AnimateScreenPosition moves it). Nothing is laid out from it.
using UnityEngine;

public class EZScreenPlacement : MonoBehaviour
{
	public Vector3 screenPos;
}
