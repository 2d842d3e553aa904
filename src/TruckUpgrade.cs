using UnityEngine;
using InternalEntities;

/// <summary>
/// One part slot of a truck: where the part sits, what type it takes and the model loaded there.
/// </summary>
public class TruckUpgrade
{
	public UpgradeType upgradeType;
	public Transform cameraTarget;
	/// <summary>
	/// The camera angles to look at the part from; zero means the type's preset.
	/// </summary>
	public Vector2 startingRotation;
	public GameObject loadedObject;
}
