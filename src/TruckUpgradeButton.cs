using UnityEngine;
using InternalEntities;

/// <summary>
/// A garage button for one part type, showing the fitted part and its power.
/// </summary>
public class TruckUpgradeButton : MonoBehaviour
{
	public UpgradeType upgradeType;
	public UIButton button;
	public GameObject loadedObject;
	public Transform upgradePosition;
	public float upgradeScale = 1f;
	public SpriteText upgradeText;
}
