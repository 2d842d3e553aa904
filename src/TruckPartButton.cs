using UnityEngine;

/// <summary>
/// A garage button for one tier of the chosen part type, with its power and price.
/// </summary>
public class TruckPartButton : MonoBehaviour
{
	public int index;
	public UIButton button;
	public GameObject loadedObject;
	public Transform upgradePosition;
	public float upgradeScale = 1f;
	public SpriteText upgradeText;
	public SpriteText cashText;
}
