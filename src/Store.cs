using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
using InternalEntities;

[assembly: InternalsVisibleTo("Game.Tests")]

public class GenericStoreProduct
{
	public Store.PRODUCT_ID productIdentifier;
	public string formattedPrice;
}

public class GenericStoreTransaction
{
	public Store.PRODUCT_ID productIdentifier;
}

/// <summary>
/// The game's wrapper around the platform's in-app store. Only the editor store exists here: it
/// has no billing behind it, so it lists its products but answers every purchase Failed.
/// </summary>
public class Store
{
	public enum StoreType
	{
		UNITYEDITOR
	}
	
	/// <summary>
	/// The values 0 to 32 are the trucks' purchase keys: an in-app truck's key buys the truck,
	/// any other truck's key buys its full power.
	/// </summary>
	public enum PRODUCT_ID
	{
		REMOVE_ADS = 33,
		UNLOCK_LEVELS = 34,
		UNLOCK_EVERYTHING = 35,
		REWARD_MULTIPLIER_TWO = 36,
		REWARD_MULTIPLIER_THREE = 37,
		UNLOCK_TRUCKS = 38
	}
	
	public enum StoreResultEnum
	{
		Success,
		RESULT_SUCCESS = Success,
		Failed
	}
	
	public delegate void PurchaseCallback(StoreResultEnum result, string message, GenericStoreTransaction transaction);
	public delegate void ProductListCallback();
	
	public static event ProductListCallback OnProductListReceived;
	
	/// <summary>
	/// What the editor store answers to a purchase. Nothing but a test sets it.
	/// </summary>
	internal static StoreResultEnum editorPurchaseResult = StoreResultEnum.Failed;
	
	private static Dictionary<PRODUCT_ID, GenericStoreProduct> products = new Dictionary<PRODUCT_ID, GenericStoreProduct>();
	
	public static bool IsProductListReceived { get; private set; }
	
	/// <summary>
	/// False where parental control forbids purchases; the editor store allows them.
	/// </summary>
	public static bool AllowPayments { get; private set; }
	
	public static void InitaliseStore(StoreType type)
	{
		AllowPayments = true;
		products.Clear();
		for (int key = 0; key <= 32; key++)
		{
			AddProduct((PRODUCT_ID)key, 0.99m);
		}
		AddProduct(PRODUCT_ID.REMOVE_ADS, 0.99m);
		AddProduct(PRODUCT_ID.UNLOCK_LEVELS, 1.99m);
		AddProduct(PRODUCT_ID.UNLOCK_EVERYTHING, 9.99m);
		AddProduct(PRODUCT_ID.REWARD_MULTIPLIER_TWO, 1.99m);
		AddProduct(PRODUCT_ID.REWARD_MULTIPLIER_THREE, 2.99m);
		AddProduct(PRODUCT_ID.UNLOCK_TRUCKS, 4.99m);
		Debug.Log("Store: " + type + " received " + products.Count + " products");
		
		IsProductListReceived = true;
		if (OnProductListReceived != null)
		{
			OnProductListReceived();
		}
	}
	
	private static void AddProduct(PRODUCT_ID id, decimal price)
	{
		GenericStoreProduct product = new GenericStoreProduct();
		product.productIdentifier = id;
		// Dollar prices as the catalogue writes them ("$0.99"), whatever the machine's culture.
		product.formattedPrice = "$" + price.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture);
		products[id] = product;
	}
	
	public static bool GetProductInfo(PRODUCT_ID id, out GenericStoreProduct product)
	{
		return products.TryGetValue(id, out product);
	}
	
	public static void PurchaseProduct(PRODUCT_ID id, PurchaseCallback callback)
	{
		Debug.Log("Store: purchase " + id + " " + editorPurchaseResult);
		GenericStoreTransaction transaction = new GenericStoreTransaction();
		transaction.productIdentifier = id;
		if (editorPurchaseResult == StoreResultEnum.Success)
		{
			Grant(id);
			callback(StoreResultEnum.Success, string.Empty, transaction);
		}
		else
		{
			callback(StoreResultEnum.Failed, "The store has no billing here; nothing was bought.", transaction);
		}
	}
	
	/// <summary>
	/// Restores the purchases the device's store holds; the editor store holds none.
	/// </summary>
	public static void RestorePurchasesDevice()
	{
		Debug.Log("Store: no purchases to restore");
	}
	
	/// <summary>
	/// Records a bought product and unlocks what it gives, tagged with the product so it can be
	/// revoked.
	/// </summary>
	private static void Grant(PRODUCT_ID id)
	{
		int ident = (int)id;
		Database.SetIAPAvailable(ident);
		
		if (id == PRODUCT_ID.UNLOCK_LEVELS || id == PRODUCT_ID.UNLOCK_EVERYTHING)
		{
			LevelInfo[] levels, unlocked;
			Database.Levels(out levels);
			Database.FindUnlockedLevels(out unlocked);
			foreach (LevelInfo l in levels)
			{
				if (!InfoExtensions.Contains(unlocked, l))
				{
					Database.SetUnlockedLevelSkipAchievement(l.OID, ident);
				}
			}
		}
		
		if (id == PRODUCT_ID.UNLOCK_TRUCKS || id == PRODUCT_ID.UNLOCK_EVERYTHING)
		{
			TruckInfo[] trucks, unlocked;
			Database.Trucks(out trucks);
			Database.FindUnlockedTrucks(out unlocked);
			foreach (TruckInfo t in trucks)
			{
				if (!InfoExtensions.Contains(unlocked, t))
				{
					Database.SetUnlockedTruckSkipHorsePower(t.OID, ident);
				}
			}
		}
		
		TruckInfo truck;
		if (ident <= 32 && Database.TruckIdent(ident, out truck))
		{
			if (truck.isInApp)
			{
				Database.SetUnlockedTruckSkipHorsePower(truck.OID, ident);
			}
			else
			{
				UpgradeInfo[] fullPower;
				Database.Upgrades(4, out fullPower);
				foreach (UpgradeInfo u in fullPower)
				{
					Database.SetUnlockedUpgradeSkipHorsePower(truck.OID, u, ident);
				}
			}
		}
	}
}
