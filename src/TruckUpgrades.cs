using System.Collections.Generic;
using UnityEngine;
using InternalEntities;

/// <summary>
/// The part slots of a truck, one per part type in type order, and the part models in them.
/// </summary>
public class TruckUpgrades : MonoBehaviour
{
	public CarController car;
	/// <summary>
	/// Where each part type sits, in type order.
	/// </summary>
	public Transform[] mounts;
	
	private List<TruckUpgrade> slots = new List<TruckUpgrade>();
	
	public IEnumerable<TruckUpgrade> upgrades
	{
		get
		{
			return slots;
		}
	}
	
	/// <summary>
	/// The slot being looked at in the garage.
	/// </summary>
	public TruckUpgrade CurrentUpgrade { get; private set; }
	
	/// <summary>
	/// Makes the slots, and fits the attached parts when load is true.
	/// </summary>
	public void Initialise(bool load)
	{
		slots.Clear();
		for (int type = 0; type < mounts.Length; type++)
		{
			TruckUpgrade slot = new TruckUpgrade();
			slot.upgradeType = (UpgradeType)type;
			slot.cameraTarget = mounts[type];
			slots.Add(slot);
		}
		CurrentUpgrade = slots[0];
		
		if (load)
		{
			LoadUpgrades();
		}
	}
	
	/// <summary>
	/// Fits the attached part in every slot.
	/// </summary>
	public void LoadUpgrades()
	{
		foreach (TruckUpgrade slot in slots)
		{
			LoadUpgrade(slot);
		}
	}
	
	/// <summary>
	/// Fits the slot's attached part again, dropping a part shown on trial.
	/// </summary>
	public void LoadUpgrade(TruckUpgrade slot)
	{
		UpgradeInfo attached;
		if (Database.FindAttachedUpgrade(slot.upgradeType, car.TruckInfo, out attached))
		{
			Fit(slot, attached);
		}
	}
	
	/// <summary>
	/// Shows the part in the slot of its type.
	/// </summary>
	public void ChangeUpgrade(UpgradeInfo upgrade)
	{
		Fit(slots[upgrade.type], upgrade);
	}
	
	public void ChangeUpgradeType(TruckUpgrade slot)
	{
		CurrentUpgrade = slot;
	}
	
	private void Fit(TruckUpgrade slot, UpgradeInfo upgrade)
	{
		if (slot.loadedObject != null)
		{
			Destroy(slot.loadedObject);
		}
		
		GameObject part = (GameObject)Instantiate(Resources.Load("Trucks/Upgrades/" + car.TruckInfo.upgradePrefab[upgrade.type][upgrade.index]), slot.cameraTarget.position, slot.cameraTarget.rotation);
		part.transform.parent = slot.cameraTarget;
		slot.loadedObject = part;
	}
}
