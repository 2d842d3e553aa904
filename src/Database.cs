/*
 * Keeps the game's data in two Siaqodb object stores and serves all reads and writes on them
 * through static methods. The external store, under the persistent data folder, holds the player's
 * save: profile, settings, unlocks, results, replays and bans. The internal store, under streaming
 * assets, holds the catalog of trucks, upgrades, levels, championships, events and damage. Open
 * sets both static handles that the queries read, so it has to run first, unless the SIAQODB
 * setters are used instead. Save rows keep catalog OIDs, and these are turned back into TruckInfo,
 * UpgradeInfo or LevelInfo objects by matching them against the catalog. Most writers add a new
 * row on each call, so readers choose among rows with FirstOrDefault or an ordering.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Sqo;
using GameEntities;
using System.IO;
using InternalEntities;
using System.Security.Cryptography;

public static class Database {
	/// <summary>
	/// Handle to the external save store. Open creates it and the SIAQODB property exposes it; some
	/// methods read the field directly, which gives the same object.
	/// </summary>
	static Siaqodb siaqodb;
	/// <summary>
	/// Handle to the internal catalog store, created by OpenInternal and exposed as SIAQODBI.
	/// </summary>
	static Siaqodb siaqodbInternal;
	/// <summary>
	/// Cached profile. It is filled by the Profile getter or by Open, replaced by CreateProfile and
	/// written back by Save.
	/// </summary>
	static GameEntities.Profile profile;
	/// <summary>
	/// Every catalog upgrade, loaded on the first Upgrades(out) call. Nothing shown here resets it,
	/// so reopening the stores keeps the first array.
	/// </summary>
	static InternalEntities.UpgradeInfo[] savedUpgrades;
	/// <summary>
	/// Every catalog level, loaded on the first Levels(out) call and kept the same way as
	/// savedUpgrades.
	/// </summary>
	static LevelInfo[] savedLevels;
	/// <summary>
	/// Truck catalog ordered by cost and then index. Each Trucks(out) call replaces it with a fresh
	/// query. It starts as an empty array rather than null.
	/// </summary>
	static InternalEntities.TruckInfo[] savedTrucks = new InternalEntities.TruckInfo[0];
	
	/// <summary>
	/// Member values double as SystemProperty OIDs. MusicVolume is 1 and each member counts up from
	/// there, so DBUnique is 18 and Count is 19, one past the last setting. New settings go just
	/// before Count, because inserting one earlier renumbers the later members away from their
	/// stored rows.
	/// </summary>
	public enum SystemPropertyEnum : int {
		MusicVolume = 1,
		SoundVolume,
		PreferredCamera,
		Version,
		DisableStaging,
		SteeringMode,
		ThrottleMode,
		SteeringSensitivty,
		InAppRestored,
		VibrationEnabled,
		RateButtonPressed,
		useAPK,
		Performance,
		DaysPlayed,
		AdsCount,
		CashBonusNotificationId,
		Language,
		DBUnique,
		Count
	}

	/// <summary>
	/// The getter loads the first Profile row on demand. If the store has none, the field stays
	/// null and the query runs again on the next get. The setter replaces the cache only and stores
	/// nothing.
	/// </summary>
	public static GameEntities.Profile Profile {
		get { 
			if (profile == null) 
				profile = (from p in SIAQODB.Cast<GameEntities.Profile>() select p).FirstOrDefault();
			return profile; 
		}
		set { profile = value; }
	}

	/// <summary>
	/// Assigning this bypasses Open's folder creation and its profile load.
	/// </summary>
	public static Siaqodb SIAQODB {
		set { siaqodb = value; }
		get { return siaqodb; }
	}
	
	public static Siaqodb SIAQODBI {
		set { siaqodbInternal = value; }
		get { return siaqodbInternal; }
	}

	/// <summary>
	/// An open store is flushed and closed before a fresh one replaces it. The catch swallows any
	/// Flush failure, including the first call when no handle exists yet, so the finally always
	/// opens a fresh external store and then the internal one. The external store holds the
	/// player's save, so it goes in the writable persistent data folder; the directory is created
	/// first so the store has a folder. The profile is reloaded eagerly here.
	/// </summary>
	public static void Open() {
		try {
			SIAQODB.Flush();
			SIAQODB.Close();
		} catch(Exception) {
			Debug.Log("SIAQODB already open");
		} finally {
			// The license is set before any Siaqodb instance is constructed.
			SiaqodbConfigurator.SetLicense("YOUR_SIAQODB_LICENSE_KEY");
			
			bool setDefaults = false;
							
			if ( !Directory.Exists(Application.persistentDataPath + "/Database/External/") ) { 
				Directory.CreateDirectory(Application.persistentDataPath + "/Database/External/"); 
			}
			string db = Application.persistentDataPath + "/Database/External/";
			siaqodb = new Siaqodb(db);
			profile = (from p in SIAQODB.Cast<GameEntities.Profile>() select p).FirstOrDefault();
			OpenInternal();
			
			if ( setDefaults ) {
				Database.SetSystemProperty(Database.SystemPropertyEnum.Language, Language.DefaultLanguage());
				Database.DeleteSystemProperty(Database.SystemPropertyEnum.Performance);
			}
		}
	}
	
	/// <summary>
	/// Compares the version kept in PlayerPrefs against iPhoneExtra.Version; a missing key reads as
	/// 1.0. Only an exact float mismatch stores false for RateButtonPressed.
	/// </summary>
	private static void ResetVersionSettings() {
		if ( PlayerPrefs.GetFloat("Version", 1.0f) != iPhoneExtra.Version )	
		{
			SetSystemProperty(SystemPropertyEnum.RateButtonPressed, false);
		}
	}
	
	/// <summary>
	/// Uses the same close-then-reopen pattern as Open, but for the catalog under
	/// streamingAssetsPath. The catch covers a Flush on a handle that does not exist yet.
	/// </summary>
	private static void OpenInternal() {
		try {
			SIAQODBI.Flush();
			SIAQODBI.Close();
		} catch(Exception) {
			Debug.Log("SIAQODBI already open");
		} finally {
			SiaqodbConfigurator.SetLicense("YOUR_SIAQODB_LICENSE_KEY");
								
			if ( !Directory.Exists(Application.streamingAssetsPath + "/Database/Internal/") ) { 
				Directory.CreateDirectory(Application.streamingAssetsPath + "/Database/Internal/"); 
			}
			string db = Application.streamingAssetsPath + "/Database/Internal/";
			siaqodbInternal = new Siaqodb(db);
		}
	}
	
	#region IAP
	
	/// <summary>
	/// Product 35 grants both factors at once. Otherwise 36 gives ×2 and 37 gives ×3. For example,
	/// 36 alone gives 2, 36 with 37 gives 6, and 35 gives 6 whatever the others are. Each
	/// GetIAPAvailable call runs a store query.
	/// </summary>
	public static int MultiplierCash() {
		float cash = 1f;
		
		if ( GetIAPAvailable(35) ) {
			cash *= 2f;
			cash *= 3f;
		} else {
			cash *= GetIAPAvailable(36) ? 2 : 1;
			cash *= GetIAPAvailable(37) ? 3 : 1;
		}
		
		return Mathf.RoundToInt(cash);
	}
	
	/// <summary>
	/// Applies the same multiplier as MultiplierCash to an amount. With 36 and 37 owned, 1234
	/// becomes 7404. Since m is a whole number, the product is exact until it passes 16,777,216.
	/// Above that, float cannot hold every integer, and RoundToInt returns the nearest value float
	/// can represent.
	/// </summary>
	public static int MultiplyCash(int cash) {
		float c = cash;
		float m = 1f;
		
		if ( GetIAPAvailable(35) ) {
			m *= 2f;
			m *= 3f;
		} else {
			m *= GetIAPAvailable(36) ? 2 : 1;
			m *= GetIAPAvailable(37) ? 3 : 1;
		}
		
		c *= m;
		
		return Mathf.RoundToInt(c);
	}
	
	/// <summary>
	/// Confirm purchase.
	/// </summary>
	/// <param name="productIdentifier">Product identifier.</param>
	public static void SetIAPAvailable(int productIdentifier) {
		SetIAPAvailable(productIdentifier, true);
	}
	
	/// <summary>
	/// Removes the first row for the product, then stores a fresh row only when val is true, so
	/// false leaves the product with no row and it reads as unavailable. Only the first match is
	/// deleted, so a second row with the same identifier would stay. The Count check skips the
	/// lookup when the type has no rows.
	/// </summary>
	public static void SetIAPAvailable(int productIdentifier, bool val) {
		if(SIAQODB.Count<GameEntities.IAPInfo>() > 0) {
			GameEntities.IAPInfo iap = (from i in SIAQODB.Cast<GameEntities.IAPInfo>() where i.productIdentifier == productIdentifier select i).FirstOrDefault();
			if ( iap != null ) {
				SIAQODB.Delete(iap);
			}
		}
		
		if ( val ) {
			GameEntities.IAPInfo iap = new GameEntities.IAPInfo();
			iap.productIdentifier = productIdentifier;
			iap.available = true;
			SIAQODB.StoreObject(iap);
		}
	}

	/// <summary>
	/// Returns whether the product is available.
	/// </summary>
	/// <param name="productIdentifier">Product identifier.</param>
	public static bool GetIAPAvailable(int productIdentifier) {
		if(SIAQODB.Count<GameEntities.IAPInfo>() > 0) {
			GameEntities.IAPInfo iap = (from i in SIAQODB.Cast<GameEntities.IAPInfo>() where i.productIdentifier == productIdentifier select i).FirstOrDefault();
			if ( iap != null ) {
				return iap.available;
			}
		}
		return false;
	}
	
	#endregion
	
	/// <summary>
	/// Does nothing until both the store handle and a loaded profile exist. A Flush failure is only
	/// logged, and the finally block still stores the cached profile.
	/// </summary>
	public static void Save() {
		if ( SIAQODB != null ) {
			if ( profile != null ) {
				try {
					SIAQODB.Flush();
				} catch(Exception) {
					Debug.Log("SIAQODB already open");
				} finally {
					SIAQODB.StoreObject(profile);
				}
			}
		}
	}
	
	public static bool CheckVersionInternal() {
		bool resetExternal = false;
		float versionSetup = PlayerPrefs.GetFloat("Version", 0);
		
		
		return resetExternal;
	}
	
	public static bool CheckVersionExternal() {
		bool resetExternal = false;
		
		return resetExternal;
	}
	
	/// <summary>
	/// Destructive. It drops every stored Profile and clears all PlayerPrefs, including the
	/// "Version" key that Update and ResetVersionSettings read. It then builds a fresh save: 150,000
	/// cash, truck 1 and level 1, one SystemProperty per setting with four defaults, seeded drag
	/// times, unlocks, attached upgrades and empty championship progress.
	/// </summary>
	public static GameEntities.Profile CreateProfile(string profileName)
	{
		// Only the Profile type is dropped. Unlock, result and property rows already in the store
		// remain, and the rows below are added to them.
		SIAQODB.DropType<GameEntities.Profile>();
		
	    PlayerPrefs.DeleteAll();
		
        GameEntities.Profile profile = new GameEntities.Profile();
        profile.name = profileName;
        profile.cash = 150000;
        profile.truck = 1;
        profile.level = 1;
        // The profile is stored now and again at the end, after the loops below have run.
        // Database.Profile then makes the getter return this instance.
        SIAQODB.StoreObject(profile);
		
		Database.Profile = profile;
		
        // Runs from 1 up to Count - 1, giving one blank row for each setting with OIDs 1 to 18.
        for (int i = (int)SystemPropertyEnum.MusicVolume; i < (int)SystemPropertyEnum.Count; i++)
        {
			GameEntities.SystemProperty sp = new GameEntities.SystemProperty();
			sp.OID = i;
			SIAQODB.StoreObject(sp);
        }
		
		// These queries are only enumerated by the foreach loops further down.
		var trucks = from t in SIAQODBI.Cast<TruckInfo>() select t;
		var inAppTrucks = from t in SIAQODBI.Cast<TruckInfo>() where t.unlocked == true select t;
		var inAppTrucksInApp = from t in SIAQODBI.Cast<TruckInfo>() where t.isInApp == true select t;
		var unlockableUpgrades = from u in SIAQODBI.Cast<UpgradeInfo>() where u.unlocked == true select u;
		var unlockableLevels = from l in SIAQODBI.Cast<LevelInfo>() where l.unlocked == true select l;
		var championships = from c in SIAQODBI.Cast<ChampionshipInfo>() select c;
		var levels = from l in SIAQODBI.Cast<LevelInfo>() select l;
		
		// The four defaults are extra rows with OIDs 8, 2, 1 and 10: steering sensitivity 0.5,
		// sound 1.0, music 0.5 and vibration on.
		GameEntities.SystemProperty f = new GameEntities.SystemProperty();
		f.OID = (int)SystemPropertyEnum.SteeringSensitivty;
		f.valFloat = 0.5f;
		SIAQODB.StoreObject(f);
		
		GameEntities.SystemProperty e = new GameEntities.SystemProperty();
		e.OID = (int)SystemPropertyEnum.SoundVolume;
		e.valFloat = 1.0f;
		SIAQODB.StoreObject(e);
		
		GameEntities.SystemProperty g = new GameEntities.SystemProperty();
		g.OID = (int)SystemPropertyEnum.MusicVolume;
		g.valFloat = 0.5f;
		SIAQODB.StoreObject(g);
		
		GameEntities.SystemProperty h = new GameEntities.SystemProperty();
		h.OID = (int)SystemPropertyEnum.VibrationEnabled;
		h.valBool = true;
		SIAQODB.StoreObject(h);
		
		// Seeds each level with a player time on truck 1. Each split is the level's minSplit
		// doubled and rounded to a whole number; Mathf.Round sends halves to even. For example,
		// minSplit {1.3, 2.6, 4.1} gives splits {3, 5, 8} and a splitTotal of 16. SetDragScore
		// sets OID to 0, so the two OID assignments here do not reach the store.
		foreach ( InternalEntities.LevelInfo d in levels ) {
			GameEntities.DragResult newResult = new GameEntities.DragResult();
			newResult.level = d.OID;
			newResult.OID = d.OID;
			newResult.OID = 1;
			newResult.splits = new float[] { Mathf.Round(d.minSplit[0] * 2.0f), Mathf.Round(d.minSplit[1] * 2.0f), Mathf.Round(d.minSplit[2] * 2.0f) };
			newResult.splitTotal = newResult.splits[0] + newResult.splits[1] + newResult.splits[2];
			newResult.truck = 1;
			newResult.isPlayer = true;
			SetDragScore(newResult);
		}
		
		// A truck flagged unlocked in the catalog gets an unlock row in the save.
		foreach (InternalEntities.TruckInfo t in inAppTrucks) {
			GameEntities.TruckUnlocked u = new GameEntities.TruckUnlocked(t.OID);
			SIAQODB.StoreObject(u);
		}
		
		foreach (InternalEntities.LevelInfo t in unlockableLevels) {
			GameEntities.LevelUnlocked u = new GameEntities.LevelUnlocked(t.OID);
			SIAQODB.StoreObject(u);
		}
		
		// Every catalog upgrade is unlocked for every in-app truck through SetUnlockedUpgrade.
		// That call also sums horsepower and may report the OWN1000 achievement for each upgrade.
		// Upgrades(out) reads the catalog once and serves the cache after that.
		foreach(InternalEntities.TruckInfo t in inAppTrucksInApp) {
			InternalEntities.UpgradeInfo[] allUpgrades;
			Database.Upgrades(out allUpgrades);
			foreach(UpgradeInfo upgrade in allUpgrades) {
				SetUnlockedUpgrade(t.OID, upgrade);
			}
		}
		
		// Pairs each truck with each catalog upgrade flagged unlocked. With 10 trucks and 4 such
		// upgrades, this stores 40 unlocked rows and 40 attached rows.
		foreach ( InternalEntities.TruckInfo t in trucks ) {
			foreach ( InternalEntities.UpgradeInfo u in unlockableUpgrades ) {
				GameEntities.UpgradeUnlocked unlockedU = new GameEntities.UpgradeUnlocked(t.OID, u.OID, u.type, u.index);
				SIAQODB.StoreObject(unlockedU);
				
				GameEntities.UpgradeAttached a = new GameEntities.UpgradeAttached(t.OID, u.OID, u.type, u.index);
				SIAQODB.StoreObject(a);
			}	
		}
		
		// Creates one progress row per championship, with one zeroed int per event in the order
		// Events returns.
		foreach ( InternalEntities.ChampionshipInfo c in championships ) {
			InternalEntities.EventInfo[] evts;
			Database.Events(c.OID, out evts);
			GameEntities.ChampionshipProgress p = new GameEntities.ChampionshipProgress(evts.Length);
			p.championship = c.OID;
			p.events = new int[evts.Length];
			SIAQODB.StoreObject(p);
		}
		// Profile returns the instance set above, so this stores the same object a second time.
		SIAQODB.StoreObject(Profile);
		return profile;
	}
	
	/// <summary>
	/// Adds a timestamped row on every call, even when an event with the same id and name already
	/// exists.
	/// </summary>
	public static void SetSystemEvent(int id, string evt) {
		GameEntities.SystemEvent se = new GameEntities.SystemEvent();
		se.id = id;
		se.evt = evt;
		se.created = GameModeMachine.time;
		SIAQODB.StoreObject(se);
	}
	
	/// <summary>
	/// ToArray gives an empty array rather than null when nothing matches, so this returns true
	/// whenever the query runs. Check events.Length to see whether any event matched.
	/// </summary>
	public static bool GetSystemEvent(string evt, out GameEntities.SystemEvent[] events) {
		events = (from s in SIAQODB.Cast<GameEntities.SystemEvent>() where s.evt == evt select s).ToArray();
		return events != null;
	}
	
	/// <summary>
	/// Sets the system property.
	/// </summary>
	/// <param name='property'>
	/// Property.
	/// </param>
	/// <param name='valString'>
	/// Value to set as string type.
	/// </param>
	/// <param name='valInt'>
	/// Value to set as int type.
	/// </param>
	/// <param name='valFloat'>
	/// Value to set as float type.
	/// </param>
	/// <param name='valBool'>
	/// Value to set as bool type.
	/// </param>
	public static void SetSystemProperty(SystemPropertyEnum property, string valString, int valInt, float valFloat, bool valBool) {
		GameEntities.SystemProperty sp = new GameEntities.SystemProperty();
		sp.OID = (int)property;
		sp.valString = valString;
		sp.valInt = valInt;
		sp.valBool = valBool;
		sp.valFloat = valFloat;
		sp.created = GameModeMachine.time;
		SIAQODB.StoreObject(sp);
	}
	
	/// <summary>
	/// Sets the system property.
	/// </summary>
	/// <param name='property'>
	/// System property.
	/// </param>
	/// <param name='valString'>
	/// Value to set as string type.
	/// </param>
	public static void SetSystemProperty(SystemPropertyEnum property, string valString) {
		GameEntities.SystemProperty sp = new GameEntities.SystemProperty();
		sp.OID = (int)property;
		sp.valString = valString;
		SIAQODB.StoreObject(sp);
	}
	
	/// <summary>
	/// Only valLong is filled. The other value fields keep the defaults of a new SystemProperty.
	/// </summary>
	public static void SetSystemProperty(SystemPropertyEnum property, long valLong) {
		GameEntities.SystemProperty sp = new GameEntities.SystemProperty();
		sp.OID = (int)property;
		sp.valLong = valLong;
		SIAQODB.StoreObject(sp);
	}
	
	/// <summary>
	/// Sets the system property.
	/// </summary>
	/// <param name='property'>
	/// System property.
	/// </param>
	/// <param name='valInt'>
	/// Value to set as int type.
	/// </param>
	public static void SetSystemProperty(SystemPropertyEnum property, int valInt) {
		GameEntities.SystemProperty sp = new GameEntities.SystemProperty();
		sp.OID = (int)property;
		sp.valInt = valInt;
		SIAQODB.StoreObject(sp);
	}
	
	/// <summary>
	/// Sets the system property.
	/// </summary>
	/// <param name='property'>
	/// System property.
	/// </param>
	/// <param name='valFloat'>
	/// Value to set as float type.
	/// </param>
	public static void SetSystemProperty(SystemPropertyEnum property, float valFloat) {
		GameEntities.SystemProperty sp = new GameEntities.SystemProperty();
		sp.OID = (int)property;
		sp.valFloat = valFloat;
		SIAQODB.StoreObject(sp);
	}
	
	/// <summary>
	/// Sets the system property.
	/// </summary>
	/// <param name='property'>
	/// System property.
	/// </param>
	/// <param name='valBool'>
	/// Value to set as bool type.
	/// </param>
	public static void SetSystemProperty(SystemPropertyEnum property, bool valBool) {
		GameEntities.SystemProperty sp = new GameEntities.SystemProperty();
		sp.OID = (int)property;
		sp.valBool = valBool;
		SIAQODB.StoreObject(sp);
	}
	
	/// <summary>
	/// Deletes the first row whose OID equals the property number and reports whether one was
	/// found. The Count check avoids a query on an empty type.
	/// </summary>
	public static bool DeleteSystemProperty(SystemPropertyEnum property) {
		bool result = false;
		int property_oid = (int)property;
		GameEntities.SystemProperty sp = SIAQODB.Count<GameEntities.SystemProperty>() > 0 ? (from s in siaqodb.Cast<GameEntities.SystemProperty>() where s.OID == property_oid select s).FirstOrDefault() : null;
		result = sp != null;
		if ( result ) {
			SIAQODB.Delete(sp);
		}
		return result;
	}
	
	/// <summary>
	/// Finds the system property by the last update time.
	/// </summary>
	/// <returns>
	/// The system property.
	/// </returns>
	/// <param name='property'>
	/// System property.
	/// </param>
	/// <param name='result'>
	/// Result.
	/// </param>
	public static bool GetSystemProperty(SystemPropertyEnum property, out GameEntities.SystemProperty result) {
		bool success = false;
		int property_oid = (int)property;
		
		result = SIAQODB.Count<GameEntities.SystemProperty>() > 0 ? (from s in siaqodb.Cast<GameEntities.SystemProperty>() where s.OID == property_oid select s).FirstOrDefault() : null;
		success = result != null;
		
		if (!success) {
			result = new GameEntities.SystemProperty();
		}
		return success;
	}
	
	/// <summary>
	/// Finds out whether system event already exists
	/// </summary>
	/// <returns><c>true</c>, if system event exists, <c>false</c> otherwise.</returns>
	/// <param name="evt"></param>
	public static bool ExistSystemEvent(string evt) {
		return (from s in SIAQODB.Cast<GameEntities.SystemEvent>() where s.evt == evt select s).ToArray().Length > 0;
	}
	
	/// <summary>
	/// Retrieve the trucks that are selectable
	/// </summary>
	/// <param name="trucks">
	/// A <see cref="TruckInfo[]"/>
	/// </param>
	/// <returns>
	/// A <see cref="System.Boolean"/>
	/// </returns>
	public static bool TrucksInAppOnly(out InternalEntities.TruckInfo[] trucks) {
		var allTrucks = from t in SIAQODBI.Cast<InternalEntities.TruckInfo>() orderby t.cost, t.index select t;
		savedTrucks = allTrucks.ToArray();
		
		InternalEntities.TruckInfo[] unlockedTrucks;
		// FindUnlockedTrucks calls Trucks(out), which replaces savedTrucks. The loop below
		// therefore walks the same instances that unlockedTrucks holds, which lets the Contains
		// checks match them.
		FindUnlockedTrucks(out unlockedTrucks);
		
		List<InternalEntities.TruckInfo> availableTrucks = new List<InternalEntities.TruckInfo>();
		foreach(InternalEntities.TruckInfo truck in unlockedTrucks) {
			if ( !availableTrucks.Contains(truck)) {
				availableTrucks.Add(truck);
			}
		}
		
		foreach ( InternalEntities.TruckInfo truck in savedTrucks ) {
			if ( truck.isInApp && !unlockedTrucks.Contains(truck) ) {		
				GenericStoreProduct product;
				// purchaseKey is cast to the store's product enum. When no product info is found,
				// the price is empty and the truck is left out.
				if(Store.GetProductInfo((Store.PRODUCT_ID)truck.purchaseKey, out product)) {
					truck.inappPrice = product.formattedPrice;
				} else {
					truck.inappPrice = string.Empty;
				}
				
				if ( truck.inappPrice != string.Empty ) {
					if ( !availableTrucks.Contains(truck) ) {
						availableTrucks.Add(truck);
					}
				}
			} else if ( !availableTrucks.Contains(truck) ) {
				availableTrucks.Add(truck);
			}
		}
			
		trucks = availableTrucks.ToArray();
		return trucks != null;
	}
	
	/// <summary>
	/// Queries the catalog again on each call, ordered by cost and then index, and refreshes
	/// savedTrucks. The returned array is that same cached array.
	/// </summary>
	public static bool Trucks(out InternalEntities.TruckInfo[] trucks) {
		var allTrucks = from t in SIAQODBI.Cast<InternalEntities.TruckInfo>() orderby t.cost, t.index select t;
		savedTrucks = allTrucks.ToArray();
		trucks = savedTrucks;
		return trucks != null;
	}
	
	/// <summary>
	/// The output follows catalog order, not the order of truck_oid. An OID repeated in the input
	/// repeats its truck, and an unknown OID is skipped. For example, input {5, 2, 5} with catalog
	/// order 2, 5 gives [2, 5, 5].
	/// </summary>
	public static bool Trucks(int[] truck_oid, out InternalEntities.TruckInfo[] trucks) {
		List<InternalEntities.TruckInfo> results = new List<InternalEntities.TruckInfo>();
		InternalEntities.TruckInfo[] allTrucks;
		Trucks(out allTrucks);
		foreach ( InternalEntities.TruckInfo truck in allTrucks ) {
			foreach ( int oid in truck_oid ) {
				if ( oid == truck.OID ) {
					results.Add(truck);
				}
			}
		}
		trucks = results.ToArray();
		return trucks != null;
	}
	
	/// <summary>
	/// Works like the OID overload, but takes the OIDs from each entrant's truck field.
	/// </summary>
	public static bool Trucks(GameEntities.ChampionshipEntrant[] entrants, out InternalEntities.TruckInfo[] trucks) {
		int[] truck_oids = new int[entrants.Length];
		for ( int i = 0; i < entrants.Length; i++ ) {
			truck_oids[i] = entrants[i].truck;
		}
		List<InternalEntities.TruckInfo> results = new List<InternalEntities.TruckInfo>();
		InternalEntities.TruckInfo[] allTrucks;
		Trucks(out allTrucks);
		foreach ( InternalEntities.TruckInfo truck in allTrucks ) {
			foreach ( int oid in truck_oids ) {
				if ( oid == truck.OID ) {
					results.Add(truck);
				}
			}
		}
		trucks = results.ToArray();
		return trucks != null;
	}
	
	/// <summary>
	/// Keeps the cached catalog order. Contains adds each matching level only once, so {3, 3, 1}
	/// with catalog order 1, 3 gives [1, 3].
	/// </summary>
	public static bool Levels(int[] level_oid, out LevelInfo[] levels) {
		List<LevelInfo> results = new List<LevelInfo>();
		LevelInfo[] allLevels;
		Levels(out allLevels);
		foreach ( LevelInfo l in allLevels ) {
			if ( level_oid.Contains(l.OID) ) {
				results.Add(l);
			}
		}
		levels = results.ToArray();
		return levels != null;
	}
	
	/// <summary>
	/// Draws numberOfTrucks distinct random trucks, excluding the player's truck, and appends the
	/// player's truck last when addPlayer is true. Random.Range with ints excludes its upper bound,
	/// so every index is valid. numberOfTrucks must not exceed the number of catalog trucks other
	/// than the player's, or the inner loop never finds a new pick. playerTruck must not be null.
	/// </summary>
	public static bool Trucks(int numberOfTrucks, bool addPlayer, InternalEntities.TruckInfo playerTruck, out InternalEntities.TruckInfo[] trucks) {
		var allTrucks = from t in SIAQODBI.Cast<InternalEntities.TruckInfo>() orderby t.index select t;
		List<InternalEntities.TruckInfo> allTrucksList = allTrucks.ToList();
		List<InternalEntities.TruckInfo> returnList = new List<InternalEntities.TruckInfo>();
		List<int> truck_ids = new List<int>();
		
		while(returnList.Count<numberOfTrucks) {
			int index = 0;
			do {
				index = UnityEngine.Random.Range(0, allTrucks.Count());
			} while(truck_ids.Contains(allTrucksList[index].OID) || allTrucksList[index].OID == playerTruck.OID);
			
			returnList.Add(allTrucksList[index]);
			truck_ids.Add(allTrucksList[index].OID);
		}
		if(addPlayer) {
			returnList.Add(playerTruck);
		}
		
		trucks = returnList.ToArray();
		
		return trucks.Length > 0;
	}
	
	public static bool Truck(string displayName, out InternalEntities.TruckInfo truck) {
		truck = (from t in SIAQODBI.Cast<InternalEntities.TruckInfo>() where t.displayName == displayName select t).FirstOrDefault();
		return truck != null;
	}
	
	/// <summary>
	/// Events come back ordered by OID. That order defines the event_index used by the overload
	/// below and by ChampionshipProgress.events.
	/// </summary>
	public static bool Events(int championship_oid, out InternalEntities.EventInfo[] results) {
		var allResults = from e in SIAQODBI.Cast<InternalEntities.EventInfo>() where e.championship == championship_oid orderby e.OID select e;
		results = allResults.ToArray();
		return results != null;
	}
	
	public static bool Events(int championship_oid, int event_index, out InternalEntities.EventInfo result) {
		var allResults = from e in SIAQODBI.Cast<InternalEntities.EventInfo>() where e.championship == championship_oid orderby e.OID select e;
		// event_index must lie between 0 and the event count minus one, or the array access
		// throws.
		result = allResults.ToArray()[event_index];
		return result != null;
	}
	
	public static bool Truck(int oid, out InternalEntities.TruckInfo truck) {
		truck = (from t in SIAQODBI.Cast<InternalEntities.TruckInfo>() where t.OID == oid select t).FirstOrDefault();
		return truck != null;
	}
	
	public static bool TruckIdent(int productIdentifier, out InternalEntities.TruckInfo truck) 
	{
	    // Finds the truck by its store purchase key rather than by its OID.
	    truck = (from t in SIAQODBI.Cast<InternalEntities.TruckInfo>() where t.purchaseKey == productIdentifier select t).FirstOrDefault();
	    return truck != null;
		
	}
	
	/// <summary>
	/// The unlock rows are read in unlock-time order, but Trucks(int[], ...) returns them in
	/// catalog order.
	/// </summary>
	public static bool FindUnlockedTrucks(out InternalEntities.TruckInfo[] trucks) {
		var unlockedTrucks = from u in SIAQODB.Cast<GameEntities.TruckUnlocked>() orderby u.unlockTime select u;
		var results = unlockedTrucks.ToArray().ToTrucks();
		Trucks(results, out trucks);
		return trucks != null;
	}
	
	public static bool FindUnlockedLevels(out InternalEntities.LevelInfo[] levels) {
		var unlockedLevels = from u in SIAQODB.Cast<GameEntities.LevelUnlocked>() select u;
		var results = unlockedLevels.ToArray().ToLevels();
		Levels(results, out levels);
		return levels != null;
	}
	
	/// <summary>
	/// After the first call, every caller receives the same cached array, so changes to its
	/// elements are seen everywhere.
	/// </summary>
	public static bool Upgrades(out InternalEntities.UpgradeInfo[] upgrades) {
		if ( savedUpgrades == null ) {
			var allUpgrades = from u in SIAQODBI.Cast<InternalEntities.UpgradeInfo>() select u;
			savedUpgrades = allUpgrades.ToArray();
		}
		upgrades = savedUpgrades;
		return upgrades != null;
	}
	
	/// <summary>
	/// Keeps catalog order. An upgrade is listed once even when its OID appears more than once in
	/// upgrade_oid.
	/// </summary>
	public static bool Upgrades(int[] upgrade_oid, out UpgradeInfo[] upgrades) {
		List<UpgradeInfo> results = new List<UpgradeInfo>();
		InternalEntities.UpgradeInfo[] allUpgrades;
		Upgrades(out allUpgrades);
		foreach ( InternalEntities.UpgradeInfo u in allUpgrades ) {
			if ( upgrade_oid.Contains(u.OID) ) {
				results.Add(u);
			}
		}
		upgrades = results.ToArray();
		return upgrades != null;
	}
	
	public static bool Upgrades(int[] upgrade_oid, UpgradeType type, out InternalEntities.UpgradeInfo[] upgrades) {
		List<InternalEntities.UpgradeInfo> results = new List<InternalEntities.UpgradeInfo>();
		InternalEntities.UpgradeInfo[] allUpgrades;
		Upgrades(out allUpgrades);
		foreach ( InternalEntities.UpgradeInfo u in allUpgrades ) {
			if ( upgrade_oid.Contains(u.OID) && u.type == (int)type ) {
				results.Add(u);
			}
		}
		upgrades = results.ToArray();
		return upgrades != null;
	}
	
	/// <summary>
	/// Queries the catalog fresh, without the cache, and orders the result by type.
	/// </summary>
	public static bool Upgrades(int index, out InternalEntities.UpgradeInfo[] upgrades) {
		var allUpgrades = from u in SIAQODBI.Cast<InternalEntities.UpgradeInfo>() where u.index == index orderby u.type select u;
		upgrades = allUpgrades.ToArray();
		return upgrades != null;
	}
	
	public static bool Upgrades(UpgradeType type, out InternalEntities.UpgradeInfo[] upgrades) {
		int type_int = (int)type;
		var allUpgrades = from u in SIAQODBI.Cast<InternalEntities.UpgradeInfo>() where u.type == type_int select u;
		upgrades = allUpgrades.ToArray();
		return upgrades != null;
	}
	
	/// <summary>
	/// Adds the horsepower of each attached upgrade to the truck's base value. For example, a base
	/// of 300 with attachments of +50 and +80 gives 430. The truck must exist in the catalog,
	/// because t is dereferenced. Each distinct upgrade counts once, since the lookup matches by
	/// Contains.
	/// </summary>
	public static int FindTruckHorsePower(int truck) {
		InternalEntities.TruckInfo t;
		Truck(truck, out t);
		int horsepower = t.horsepower;
		var attached_upgrades = (from u in SIAQODB.Cast<GameEntities.UpgradeAttached>() where u.truck == truck select u).ToArray();
		UpgradeInfo[] upgrades;
		Upgrades(attached_upgrades.ToUpgrades(), out upgrades);
		foreach ( InternalEntities.UpgradeInfo u in upgrades ) {
			horsepower += u.horsepower;
		}
		return horsepower;
	}
	
	/// <summary>
	/// Gives the same sum as the int overload, starting from the TruckInfo passed in. The return
	/// value is true even when no upgrades are attached.
	/// </summary>
	public static bool FindTruckHorsePower(InternalEntities.TruckInfo truck, out int horsepower) {
		int truck_oid = truck.OID;
		horsepower = truck.horsepower;
		var attached_upgrades = (from u in SIAQODB.Cast<GameEntities.UpgradeAttached>() where u.truck == truck_oid select u).ToArray();
		UpgradeInfo[] upgrades;
		Upgrades(attached_upgrades.ToUpgrades(), out upgrades);
		foreach ( InternalEntities.UpgradeInfo u in upgrades ) {
			horsepower += u.horsepower;
		}
		return attached_upgrades != null;
	}
	
	/// <summary>
	/// Sums the horsepower of the five catalog upgrades with the highest index, whatever their type
	/// and whatever the player owns.
	/// </summary>
	public static bool FindInAppHorsePower(out int horsepower) {
		horsepower = 0;
		var attached_upgrades = (from g in SIAQODBI.Cast<UpgradeInfo>() orderby g.index descending select g).Take(5);
		UpgradeInfo[] upgrades = attached_upgrades.ToArray();
		foreach ( InternalEntities.UpgradeInfo u in upgrades ) {
			horsepower = horsepower + u.horsepower;
		}
		return upgrades != null;
	}
	
	/// <summary>
	/// Sums up to five catalog upgrades that share the given index, across types.
	/// </summary>
	public static bool FindPartHorsePower(int index, out int horsepower) {
		horsepower = 0;
		var attached_upgrades = (from g in SIAQODBI.Cast<UpgradeInfo>() where g.index == index select g).Take(5);
		UpgradeInfo[] upgrades = attached_upgrades.ToArray();
		foreach ( InternalEntities.UpgradeInfo u in upgrades ) {
			horsepower = horsepower + u.horsepower;
		}
		return upgrades != null;
	}
	
	/// <summary>
	/// Adds the base horsepower to up to five catalog upgrades at the given index. It ignores what
	/// is attached to the truck.
	/// </summary>
	public static bool FindTruckHorsePower(InternalEntities.TruckInfo truck, int index, out int horsepower) {
		horsepower = truck.horsepower;
		var attached_upgrades = (from g in SIAQODBI.Cast<UpgradeInfo>() where g.index == index select g).Take(5);
		UpgradeInfo[] upgrades = attached_upgrades.ToArray();
		foreach ( InternalEntities.UpgradeInfo u in upgrades ) {
			horsepower = horsepower + u.horsepower;
		}
		return upgrades != null;
	}
	
	public static bool Upgrade(int upgrade_oid, out InternalEntities.UpgradeInfo upgrade) {
		upgrade = SIAQODBI.Cast<InternalEntities.UpgradeInfo>().FirstOrDefault(ui => ui.OID == upgrade_oid);
		return upgrade != null;
	}
	
	public static bool Upgrade(UpgradeType type, int index, out InternalEntities.UpgradeInfo upgrade) {
		int type_int = (int)type;
		upgrade = SIAQODBI.Cast<InternalEntities.UpgradeInfo>().FirstOrDefault(ui => ui.type == type_int && ui.index == index);
		return upgrade != null;
	}
	
	public static bool Upgrade(int type, int index, out InternalEntities.UpgradeInfo upgrade) {
		upgrade = SIAQODBI.Cast<InternalEntities.UpgradeInfo>().FirstOrDefault(ui => ui.type == type && ui.index == index);
		return upgrade != null;
	}
	
	/// <summary>
	/// Reads unlocked rows, not attached ones, and picks the highest-index upgrade of the type for
	/// the truck. At least one such row must exist, because upgrade is dereferenced.
	/// </summary>
	public static bool FindHighestAttachedUpgrade(int upgrade_type, int truck_oid, out InternalEntities.UpgradeInfo highestUpgrade) {
		var all = from u in SIAQODB.Cast<GameEntities.UpgradeUnlocked>() where u.truck == truck_oid && u.type == upgrade_type orderby u.index descending select u;
		GameEntities.UpgradeUnlocked upgrade = all.FirstOrDefault();
		Upgrade(upgrade.upgrade, out highestUpgrade);
		return highestUpgrade != null;
	}
	
	/// <summary>
	/// Collects the truck's unlocked upgrade OIDs and keeps only the catalog upgrades of the
	/// requested type.
	/// </summary>
	public static bool FindUnlockedUpgrades(UpgradeType type, InternalEntities.TruckInfo truck, out InternalEntities.UpgradeInfo[] upgrades) {
		int truck_oid = truck.OID;
		var all = from u in SIAQODB.Cast<GameEntities.UpgradeUnlocked>() where u.truck == truck_oid select u;
		GameEntities.UpgradeUnlocked[] unlockedUpgrades = all.ToArray();
		Upgrades(unlockedUpgrades.ToUpgrades(), type, out upgrades);
		return upgrades != null;
	}
	
	public static bool FindAttachedUpgrades(InternalEntities.TruckInfo truck, out UpgradeInfo[] upgrades) {
		int truck_oid = truck.OID;
		upgrades = null;
		var all = from u in SIAQODB.Cast<GameEntities.UpgradeAttached>() where u.truck == truck_oid select u;
		GameEntities.UpgradeAttached[] attachedUpgrades = all.ToArray();
		Upgrades(attachedUpgrades.ToUpgrades(), out upgrades);
		return upgrades != null;
	}
	
	/// <summary>
	/// Returns the raw catalog OIDs of the truck's attached upgrades, ordered by type, without
	/// looking up the catalog.
	/// </summary>
	public static bool FindAttachedUpgrades(InternalEntities.TruckInfo truck, out int[] upgrades) {
		int truck_oid = truck.OID;
		var all = from u in SIAQODB.Cast<GameEntities.UpgradeAttached>() where u.truck == truck_oid orderby u.type select u;
		GameEntities.UpgradeAttached[] allUpgrades = all.ToArray();
		
		upgrades = allUpgrades.Select(u => u.upgrade).ToArray();
		
		return upgrades != null;
	}
	
	/// <summary>
	/// At least one attached upgrade of this type must exist for the truck, otherwise attached is
	/// null.
	/// </summary>
	public static bool FindAttachedUpgrade(UpgradeType type, InternalEntities.TruckInfo truck, out InternalEntities.UpgradeInfo upgrade) {
		int truck_oid = truck.OID;
		int type_value = (int)type;
		var attached = (from u in SIAQODB.Cast<GameEntities.UpgradeAttached>() where u.truck == truck_oid && u.type == type_value select u).FirstOrDefault();
		Upgrade(attached.upgrade, out upgrade);
		return upgrade != null;
	}
	
	/// <summary>
	/// Keeps one attached row per truck and type by deleting all existing rows of that type before
	/// storing the new one. The iapIdent lets RemoveIAPIdents find the row later.
	/// </summary>
	public static bool SetAttachedUpgrade(int truck, InternalEntities.UpgradeInfo upgrade, int iapIdent) {
		int upgrade_type = upgrade.type;
		var all = from u in SIAQODB.Cast<GameEntities.UpgradeAttached>() where u.truck == truck && u.type == upgrade_type select u;
		foreach ( GameEntities.UpgradeAttached g in all )
		{
			SIAQODB.Delete(g);
		}
		
		GameEntities.UpgradeAttached attached = new GameEntities.UpgradeAttached(truck, upgrade.OID, upgrade.type, upgrade.index);
		attached.iapIdent = iapIdent;
		SIAQODB.StoreObject(attached);
		return true;
	}
	
	/// <summary>
	/// Takes the Result row with the largest results value and returns its truck. When there is no
	/// Result row, the output is null and the return value is false.
	/// </summary>
	public static bool FindLastTruckUsed(out InternalEntities.TruckInfo result) {
		var all = from u in SIAQODB.Cast<GameEntities.Result>() orderby u.results descending select u;
		GameEntities.Result last = all.FirstOrDefault();
		
		if ( last == null ) {
			result = null;
			return false;
		}
		
		Truck ( last.truck, out result);
		return result != null;
	}
	
	public static bool FindLeaderboardResult(string key, out GameEntities.LeaderboardResult result) {
		result = (from u in SIAQODB.Cast<GameEntities.LeaderboardResult>() where u.key == key select u).FirstOrDefault();
	
		return result != null;
	}
	
	/// <summary>
	/// Returns the leaderboard row with the lowest OID, or null when the type is empty.
	/// </summary>
	public static bool FindOldestLeaderboardResult(out GameEntities.LeaderboardResult result) {
		if ( SIAQODB.Count<GameEntities.LeaderboardResult>() > 0 ) {
			var all = from u in SIAQODB.Cast<GameEntities.LeaderboardResult>() orderby u.OID select u;
			result = all.FirstOrDefault();
		} else {
			result = null;
		}
		return result != null;
	}
	
	/// <summary>
	/// Sets difficulty by slot: slot 0 gets 0.0, slots 1-2 get 0.2, 3-5 get 0.5, 6-8 get 0.7 and
	/// 9-11 get 1.0. prevDifficulty holds the tier below. Slots from 12 on are left unchanged. The
	/// elements are changed in place.
	/// </summary>
	public static void SetDifficulties(ref InternalEntities.TruckInfo[] competitors) {
		for ( int i = 0; i < competitors.Length; i++ ) {
			if ( i == 0 ) {
				competitors[i].difficulty = 0.0f;
				competitors[i].prevDifficulty = 0.0f;
			} else if ( i < 3 ) {
				competitors[i].difficulty = 0.2f;
				competitors[i].prevDifficulty = 0.0f;
			} else if ( i < 6 ) {
				competitors[i].difficulty = 0.5f;
				competitors[i].prevDifficulty = 0.2f;
			} else if ( i < 9 ) {
				competitors[i].difficulty = 0.7f;
				competitors[i].prevDifficulty = 0.5f;
			} else if ( i < 12 ) {
				competitors[i].difficulty = 1.0f;
				competitors[i].prevDifficulty = 0.7f;
			}
		}
	}
	
	/// <summary>
	/// Uses the same slot tiers as SetDifficulties with drag values from 0.05 to 0.15. Slots from
	/// 12 on are again left unchanged.
	/// </summary>
	public static void SetDifficultiesDrag(ref InternalEntities.TruckInfo[] competitors) {
		for ( int i = 0; i < competitors.Length; i++ ) {
			if ( i == 0 ) {
				competitors[i].difficulty = 0.05f;
				competitors[i].prevDifficulty = 0.00f;
			} else if ( i < 3 ) {
				competitors[i].difficulty = 0.07f;
				competitors[i].prevDifficulty = 0.05f;
			} else if ( i < 6 ) {
				competitors[i].difficulty = 0.10f;
				competitors[i].prevDifficulty = 0.07f;
			} else if ( i < 9 ) {
				competitors[i].difficulty = 0.13f;
				competitors[i].prevDifficulty = 0.10f;
			} else if ( i < 12 ) {
				competitors[i].difficulty = 0.15f;
				competitors[i].prevDifficulty = 0.13f;
			}
		}
	}
	
	public static bool FindChampionshipEntrants(int results_oid, out GameEntities.ChampionshipEntrant[] results) {
		var entrants = from e in SIAQODB.Cast<GameEntities.ChampionshipEntrant>() where e.results == results_oid orderby e.points descending select e;
		results = entrants.ToArray();
		return results != null;
	}
	
	/// <summary>
	/// Trucks(entrants, ...) returns catalog order, so the result is not in points order. Each
	/// truck copies its difficulties from the first entrant with that truck. These TruckInfo
	/// objects are the ones now held in savedTrucks, so the copied values show there too.
	/// </summary>
	public static bool FindChampionshipEntrants(int results_oid, out InternalEntities.TruckInfo[] results) {
		var entrants = from e in SIAQODB.Cast<GameEntities.ChampionshipEntrant>() where e.results == results_oid orderby e.points descending select e;
		GameEntities.ChampionshipEntrant[] entrants_array = entrants.ToArray();
		if ( entrants_array != null) {
			Database.Trucks(entrants_array, out results);
			for ( int i = 0; i < results.Length; i++ ) {
				int truck = results[i].OID;
				GameEntities.ChampionshipEntrant entrant = entrants_array.First(e => e.truck == truck);
				results[i].difficulty = entrant.difficulty;
				results[i].prevDifficulty = entrant.prevDifficulty;
			}
		} else {
			results = null;
		}
		return results != null;
	}
	
	/// <summary>
	/// Works like the overload above, but leaves out the player's truck. It returns null when no
	/// other entrant is left.
	/// </summary>
	public static bool FindChampionshipEntrants(int results_oid, out InternalEntities.TruckInfo[] results, InternalEntities.TruckInfo profileTruck) {
		var entrants = from e in siaqodb.Cast<GameEntities.ChampionshipEntrant>() where e.results == results_oid orderby e.points descending select e;
		GameEntities.ChampionshipEntrant[] entrants_array = entrants.ToArray();
		List<GameEntities.ChampionshipEntrant> otherEntrants = new List<GameEntities.ChampionshipEntrant>();
		foreach ( GameEntities.ChampionshipEntrant ce in entrants_array ) {
			if ( ce.truck != profileTruck.OID ) {
				otherEntrants.Add(ce);
			}
		}
	
		if ( otherEntrants.ToArray().Length != 0 ) {
			Database.Trucks(otherEntrants.ToArray(), out results);
			for ( int i = 0; i < results.Length; i++ ) {
				int truck = results[i].OID;
				GameEntities.ChampionshipEntrant entrant = otherEntrants.First(e => e.truck == truck);
				results[i].difficulty = entrant.difficulty;
				results[i].prevDifficulty = entrant.prevDifficulty;
			}
		} else {
			results = null;
		}
		
		return results != null;
	}
	
	/// <summary>
	/// With includeUpgrades set, the newest truck unlock and the newest upgrade unlock are compared
	/// by unlockTime. The later one supplies the truck, and a tie goes to the upgrade. If either
	/// kind has no row, truck 1 is used. Without the flag, at least one truck unlock row must
	/// exist, because it is dereferenced.
	/// </summary>
	public static bool FindLastTruckPurchased(bool includeUpgrades, out InternalEntities.TruckInfo result) {
		int truck = 1;
		if ( includeUpgrades ) {
			GameEntities.TruckUnlocked trucksUnlocked = (from u in siaqodb.Cast<GameEntities.TruckUnlocked>() orderby u.unlockTime descending select u).FirstOrDefault();
			GameEntities.UpgradeUnlocked upgradesUnlocked = (from u in siaqodb.Cast<GameEntities.UpgradeUnlocked>() orderby u.unlockTime descending select u).FirstOrDefault();
			if ( trucksUnlocked != null && upgradesUnlocked != null ) {
				if ( trucksUnlocked.unlockTime > upgradesUnlocked.unlockTime) {
					truck = trucksUnlocked.truck;
				} else {
					truck = upgradesUnlocked.truck;
				}
			}
		} else {
			GameEntities.TruckUnlocked trucksUnlocked = (from u in siaqodb.Cast<GameEntities.TruckUnlocked>() orderby u.unlockTime descending select u).FirstOrDefault();
			truck = trucksUnlocked.truck;
		}
		Database.Truck(truck, out result);
		return result != null;
	}
	
	/// <summary>
	/// Keeps the best result per event. A stored 2 stays when 1 arrives and becomes 3 when 3
	/// arrives. The championship must already have a progress row, as CreateProfile creates, and
	/// event_index must be within its events array.
	/// </summary>
	public static void SetChampionshipProgress(int championship_oid, int event_index, int result) {
		GameEntities.ChampionshipProgress progress = (from p in SIAQODB.Cast<GameEntities.ChampionshipProgress>() where p.championship == championship_oid select p).FirstOrDefault();
		if ( result > progress.events[event_index] ) {
			progress.events[event_index] = result;
		}
		SIAQODB.StoreObject(progress);
	}
	
	public static bool GetChampionshipProgress(int championship, out GameEntities.ChampionshipProgress result) {
		result = (from p in SIAQODB.Cast<GameEntities.ChampionshipProgress>() where p.championship == championship select p).FirstOrDefault();
		return result != null;
	}
	
	/// <summary>
	/// positions holds truck OIDs in finishing order. The player's truck in first, second or third
	/// place scores 3, 2 or 1 in progress for the current event, before nextEvent moves on. index
	/// advances only when a position matches an entrant, so the nth matched position receives
	/// championship.points[n]. For example, positions {7, 3, 9} give 7 points[0], 3 points[1] and 9
	/// points[2]. The profile must be loaded, and points must have a value for each matched
	/// position.
	/// </summary>
	public static bool AddChampionshipResults(ref GameEntities.ChampionshipResults results, int[] positions) {
		if ( positions[0] == profile.truck) {
			SetChampionshipProgress(results.championship, results.nextEvent, 3);
		} else if ( positions[1] == profile.truck) {
			SetChampionshipProgress(results.championship, results.nextEvent, 2);
		} else if ( positions[2] == profile.truck) {
			SetChampionshipProgress(results.championship, results.nextEvent, 1);
		}
		results.nextEvent++;
		
		GameEntities.ChampionshipEntrant[] entrants;
		InternalEntities.ChampionshipInfo championship;
		Database.Championship(results.championship, out championship);
		Database.FindChampionshipEntrants(results.OID, out entrants);
		int index = 0;
		foreach ( int a in positions) {
			foreach ( GameEntities.ChampionshipEntrant e in entrants ) {
				if ( e.truck == a ) {
					e.points += championship.points[index];
					index++;
					SIAQODB.StoreObject(e);
				}
			}
		}
		
		SIAQODB.StoreObject(results);
		return true;
	}
	
	/// <summary>
	/// Replaces every row for the level with the new result, whatever its points. The return value
	/// is false on every path.
	/// </summary>
	public static bool SetFreestyleScore(GameEntities.FreestyleResult newResult) {
		int level_oid = newResult.level;
		var resultSet = from f in siaqodb.Cast<GameEntities.FreestyleResult>() where f.level == level_oid select f;
		GameEntities.FreestyleResult[] results = resultSet.ToArray();
		if ( results != null ) {
			foreach ( GameEntities.FreestyleResult r in results ) {
				siaqodb.Delete(r);
			}
		}
		siaqodb.StoreObject(newResult);
		return false;
	}
	
	/// <summary>
	/// The lowest splitTotal counts as the best. The sorting happens in memory after the rows are
	/// loaded.
	/// </summary>
	public static bool GetDragScore(int level_oid, out GameEntities.DragResult result) {
		GameEntities.DragResult[] results = (from d in SIAQODB.Cast<GameEntities.DragResult>() where d.level == level_oid select d).ToArray();
		result = results.OrderBy(d => d.splitTotal).FirstOrDefault();
		return result != null;
	}
	
	public static bool GetFreestyleScore(int level_oid, out GameEntities.FreestyleResult result) {
		GameEntities.FreestyleResult[] results = (from d in SIAQODB.Cast<GameEntities.FreestyleResult>() where d.level == level_oid select d).ToArray();
		result = results.OrderByDescending(d => d.points).FirstOrDefault();
		return result != null;
	}
	
	/// <summary>
	/// Sorts by splitTotal descending, so the slowest times come first.
	/// </summary>
	public static bool GetAllDragScores(out List<GameEntities.DragResult> result) {
		result = (from d in SIAQODB.Cast<GameEntities.DragResult>() orderby d.splitTotal descending select d).ToList();
		return result != null;
	}
	
	public static bool GetAllFreeStyleScores(out List<GameEntities.FreestyleResult> result) {
		result = (from d in SIAQODB.Cast<GameEntities.FreestyleResult>() orderby d.points descending select d).ToList();
		return result != null;
	}
	
	
	/// <summary>
	/// Deletes the stored best only when the new total is lower, and stores the new result either
	/// way. With a best of 12.0, a new 11.5 replaces it, while a new 13.0 is added beside it. The
	/// Flush runs before the store, and a Flush failure here is not caught.
	/// </summary>
	public static bool SetDragScore(GameEntities.DragResult newResult) {
		int level_oid = newResult.level;
		newResult.OID = 0;
		
		var resultSet = from d in SIAQODB.Cast<GameEntities.DragResult>() where d.level == level_oid select d;
		GameEntities.DragResult best = resultSet.ToArray().OrderBy(d => d.splitTotal).FirstOrDefault();
		if ( best != null ) {
			if ( best.splitTotal > newResult.splitTotal ) {
				SIAQODB.Delete(best);
			}
		}
		SIAQODB.Flush();
		SIAQODB.StoreObject(newResult);
		return true;
	}
	
	public static bool FindUnfinishedChampionship(int championship_oid, out GameEntities.ChampionshipResults result) {
		// A championship counts as unfinished while its finished date equals DateTime.MaxValue.
		// The newest such run by OID is returned.
		var resultSet = from r in SIAQODB.Cast<GameEntities.ChampionshipResults>() where r.finished == DateTime.MaxValue && r.championship == championship_oid orderby r.OID descending select r;
		result = resultSet.FirstOrDefault();
		return result != null;
	}
	
	public static bool Championship(int championship_oid, out InternalEntities.ChampionshipInfo result) {
		result = (from r in SIAQODBI.Cast<InternalEntities.ChampionshipInfo>() where r.OID == championship_oid select r).FirstOrDefault();
		return result != null;
	}
	
	/// <summary>
	/// Compacts the folders that OpenInternal and Open use, and reclaims their space.
	/// </summary>
	public static void Shrink() {
		string db = Application.streamingAssetsPath + "/Database/";
		SiaqodbUtil.Shrink(db + "/Internal/", ShrinkType.ForceClaimSpace);
		SiaqodbUtil.Shrink(Application.persistentDataPath + "/Database/External/", ShrinkType.ForceClaimSpace);
	}
	
	/// <summary>
	/// Closes whichever handles exist. The fields are not cleared, so they keep pointing at the
	/// closed stores until Open runs.
	/// </summary>
	public static void Close() {
		if(siaqodb != null) {
			siaqodb.Close();
		}
		if(siaqodbInternal != null) {
			siaqodbInternal.Close();
		}
	}
	
	public static bool SetUnlockedUpgradeSkipHorsePower(int truck, UpgradeInfo upgrade) {
		return SetUnlockedUpgradeSkipHorsePower(truck, upgrade, 0);
    }
	
	/// <summary>
	/// Stores the unlock row with a timestamp and does not check the OWN1000 achievement.
	/// </summary>
	public static bool SetUnlockedUpgradeSkipHorsePower(int truck, UpgradeInfo upgrade, int iapIdent) {
		int upgrade_oid = upgrade.OID;
		GameEntities.UpgradeUnlocked truckUpgradeUnlocked = new GameEntities.UpgradeUnlocked(truck, upgrade_oid, upgrade.type, upgrade.index);
		truckUpgradeUnlocked.iapIdent = iapIdent;
		truckUpgradeUnlocked.unlockTime = GameModeMachine.time;
		SIAQODB.StoreObject(truckUpgradeUnlocked);
		return true;
	}
	
	public static bool SetUnlockedUpgrade(int truck, UpgradeInfo upgrade) {
		return SetUnlockedUpgrade(truck, upgrade, 0);
    }
	
	/// <summary>
	/// After storing the row, it sums the truck's horsepower and reports OWN1000 above 1000. The
	/// sum counts attached upgrades only, so the row just stored adds nothing unless that upgrade
	/// is also attached. The truck must exist in the catalog.
	/// </summary>
	public static bool SetUnlockedUpgrade(int truck, UpgradeInfo upgrade, int iapIdent) {
		int upgrade_oid = upgrade.OID;
		GameEntities.UpgradeUnlocked truckUpgradeUnlocked = new GameEntities.UpgradeUnlocked(truck, upgrade_oid, upgrade.type, upgrade.index);
		truckUpgradeUnlocked.iapIdent = iapIdent;
		truckUpgradeUnlocked.unlockTime = GameModeMachine.time;
		SIAQODB.StoreObject(truckUpgradeUnlocked);
		
		if ( FindTruckHorsePower( truck ) > 1000 )
        {
			Scoring.ReportAchievement("OWN1000", 100);
        }
		return true;
	}
	
	public static bool SetUnlockedUpgrade(int truck, int upgrade_oid, int upgrade_type, int upgrade_index) {
		return SetUnlockedUpgrade(truck, upgrade_oid, upgrade_type, upgrade_index, 0);
    }
	
	/// <summary>
	/// Works like the UpgradeInfo overload, taking the upgrade's fields as plain ints.
	/// </summary>
	public static bool SetUnlockedUpgrade(int truck, int upgrade_oid, int upgrade_type, int upgrade_index, int iapIdent) {
		GameEntities.UpgradeUnlocked truckUpgradeUnlocked = new GameEntities.UpgradeUnlocked(truck, upgrade_oid, upgrade_type, upgrade_index);
		truckUpgradeUnlocked.iapIdent = iapIdent;
		truckUpgradeUnlocked.unlockTime = GameModeMachine.time;
		SIAQODB.StoreObject(truckUpgradeUnlocked);
		
		if ( FindTruckHorsePower( truck ) > 1000 )
        {
			Scoring.ReportAchievement("OWN1000", 100);
        }
		return true;
	}
	
	public static bool SetUnlockedTruck(int truck) {
		return SetUnlockedTruck(truck, 0);
	}
	
	/// <summary>
	/// Stores a timestamped unlock row, then reports OWN5 once five or more unlocked trucks resolve
	/// through the catalog.
	/// </summary>
	public static bool SetUnlockedTruck(int truck, int iapIdent) {
		GameEntities.TruckUnlocked truckUnlocked = new GameEntities.TruckUnlocked(truck);
		truckUnlocked.unlockTime = GameModeMachine.time;
		truckUnlocked.iapIdent = iapIdent;
		siaqodb.StoreObject(truckUnlocked);
		InternalEntities.TruckInfo[] trucks;
		if ( FindUnlockedTrucks(out trucks) && trucks.Length >= 5 )
        {
			Scoring.ReportAchievement("OWN5", 100);
        }
		return true;
	}
	
	public static bool SetUnlockedTruckSkipHorsePower(int truck) {
		return SetUnlockedTruckSkipHorsePower(truck, 0);
	}
	
	public static bool SetUnlockedTruckSkipHorsePower(int truck, int iapIdent) {
		GameEntities.TruckUnlocked truckUnlocked = new GameEntities.TruckUnlocked(truck);
		truckUnlocked.unlockTime = GameModeMachine.time;
		truckUnlocked.iapIdent = iapIdent;
		siaqodb.StoreObject(truckUnlocked);
		return true;
	}
	
	/// <summary>
	/// True when the truck has any unlocked upgrade at index 4, whatever its type.
	/// </summary>
	public static bool HasFullPower(int truck) {
		var result = (from u in SIAQODB.Cast<GameEntities.UpgradeUnlocked>() where u.index == 4 && u.truck == truck select u).FirstOrDefault();
		return result != null;
	}
	
	public static bool SetUnlockedLevelSkipAchievement(int level) {
		return SetUnlockedLevelSkipAchievement(level, 0);
	}
	
	public static bool SetUnlockedLevelSkipAchievement(int level, int iapIdent) {
		GameEntities.LevelUnlocked levelUnlocked = new GameEntities.LevelUnlocked(level);
		levelUnlocked.iapIdent = iapIdent;
		SIAQODB.StoreObject(levelUnlocked);
		return true;
	}
	
	/// <summary>
	/// Deletes the truck, level and upgrade unlocks tagged with this ident. For each attached row
	/// with the tag, it then reattaches the highest-index upgrade of that type still unlocked,
	/// tagged 0. Unlocks are deleted first so the fallback picks only from what remains, and at
	/// least one upgrade of that type must stay unlocked. Finally, the product is marked
	/// unavailable.
	/// </summary>
	public static bool RemoveIAPIdents(int iapIdent) {
		var trucks = (from t in siaqodb.Cast<GameEntities.TruckUnlocked>() where t.iapIdent == iapIdent select t).ToArray();
		foreach(GameEntities.TruckUnlocked t in trucks) {
			siaqodb.Delete(t);
		}
		var levels = (from l in siaqodb.Cast<GameEntities.LevelUnlocked>() where l.iapIdent == iapIdent select l).ToArray();
		foreach(GameEntities.LevelUnlocked l in levels) {
			siaqodb.Delete(l);
		}
		var upgrades = (from u in siaqodb.Cast<GameEntities.UpgradeUnlocked>() where u.iapIdent == iapIdent select u).ToArray();
		foreach(GameEntities.UpgradeUnlocked u in upgrades) {
			siaqodb.Delete(u);
		}
		
		var attached = (from a in siaqodb.Cast<GameEntities.UpgradeAttached>() where a.iapIdent == iapIdent select a).ToArray();
		foreach(GameEntities.UpgradeAttached u in attached) {
			var value = (from uu in siaqodb.Cast<GameEntities.UpgradeUnlocked>() where uu.truck == u.truck && uu.type == u.type orderby uu.index descending select uu).FirstOrDefault();
			InternalEntities.UpgradeInfo upgrade;
			Database.Upgrade(value.upgrade, out upgrade);
			SetAttachedUpgrade(u.truck, upgrade, 0);
		}
		SetIAPAvailable(iapIdent, false);
		return true;
	}
	
	public static bool SetUnlockedLevel(int level) {
		return SetUnlockedLevel(level, 0);
	}
	
	public static bool SetUnlockedLevel(int level, int iapIdent) {
		GameEntities.LevelUnlocked levelUnlocked = new GameEntities.LevelUnlocked(level);
		levelUnlocked.iapIdent = iapIdent;
		SIAQODB.StoreObject(levelUnlocked);
		
		// Counts every LevelUnlocked row, duplicates included. The achievement fires only on the
		// call that brings the total to exactly 16.
		if ( SIAQODB.Count<GameEntities.LevelUnlocked>() == 16) {
			Scoring.ReportAchievement("LEVELS", 100);
		}
		return true;
	}
	
	public static bool Level(int oid, out InternalEntities.LevelInfo level) {
		level = siaqodbInternal.Cast<InternalEntities.LevelInfo>().FirstOrDefault(li => li.OID == oid);
		return level != null;
	}
	
	/// <summary>
	/// Loads the catalog levels once and serves the same array on later calls.
	/// </summary>
	public static bool Levels(out LevelInfo[] levels) {
		if ( savedLevels == null ) {
			var allLevels = from l in SIAQODBI.Cast<LevelInfo>() select l;
			savedLevels = allLevels.ToArray();
		}
		levels = savedLevels;
		return levels != null;
	}
	
	public static bool FindBestFreestyleResult(int level_oid, out GameEntities.FreestyleResult result) {
		// Takes the first row for the level without ordering. SetFreestyleScore leaves one row per
		// level, so for rows it wrote, this is that row.
		result = SIAQODB.Cast<GameEntities.FreestyleResult>().FirstOrDefault(f => f.level == level_oid);
		return result != null;
	}
	
	public static bool FindBestDragResults(GameEntities.DragRound round, int selectTop, out GameEntities.DragResult[] results) {
		var all = from dr in siaqodb.Cast<GameEntities.DragResult>() where dr.round == round.OID select dr;
		// Include loads the truck reference along with each row. The fastest selectTop rows by
		// splitTotal are kept.
		var inc = all.Include("truck");
		results = inc.OrderBy(o => o.splitTotal).Take(selectTop).ToArray();
		return results != null;
	}
	
	public static bool FindLongestDragLead(GameEntities.DragResults results, out GameEntities.DragResult result) {
		// Looks only at rows flagged as leader and picks the one with the largest leadTime.
		var all = from dr in SIAQODB.Cast<GameEntities.DragResult>() where dr.results == results.OID && dr.leader == true select dr;
		var inc = all.Include("truck");
		result = inc.OrderByDescending(o => o.leadTime).FirstOrDefault();
		return result != null;
	}
	
	public static bool FindBestDragScore(GameEntities.DragResults results, out GameEntities.DragResult result) {
		var all = from dr in SIAQODB.Cast<GameEntities.DragResult>() where dr.results == results.OID select dr;
		var inc = all.Include("truck");
		result = inc.OrderByDescending(o => o.score).FirstOrDefault();
		return result != null;
	}
	
	public static bool FindFastestDrag(GameEntities.DragResults results, out GameEntities.DragResult result) {
		var all = from dr in SIAQODB.Cast<GameEntities.DragResult>() where dr.results == results.OID select dr;
		var inc = all.Include("truck");
		result = inc.OrderBy(o => o.splitTotal).FirstOrDefault();
		return result != null;
	}
	
	public static bool FindDragWinner(GameEntities.DragResults results, out GameEntities.DragResult result) {
		// Only grand-final rows are considered, and the lowest splitTotal among them is the
		// winner.
		var all = from dr in SIAQODB.Cast<GameEntities.DragResult>() where dr.results == results.OID && (GameEntities.FixtureRoundType)dr.roundType == GameEntities.FixtureRoundType.grandfinal select dr;
		var inc = all.Include("truck");
		result = inc.OrderBy(o => o.splitTotal).FirstOrDefault();
		return result != null;
	}
	
	public static bool FindBestDragResults(GameEntities.DragRound round, out GameEntities.DragResult[] results) {
		var all = from dr in siaqodb.Cast<GameEntities.DragResult>() where dr.round == round.OID select dr;
		var inc = all.Include("truck");
		results = inc.OrderBy(o => o.splitTotal).ToArray();
		return results != null;
	}
	
	public static bool FindFreestyleResults(GameEntities.FreestyleResults freestyleResults, out GameEntities.FreestyleResult[] results) {
		int freestyle_oid = freestyleResults.OID;
		results = (from fr in SIAQODB.Cast<GameEntities.FreestyleResult>() where fr.results == freestyle_oid orderby fr.points descending select fr).ToArray();
		return results != null;
	}
	
	public static bool FindFreestyleResult(int freestyleResults, int truck, out GameEntities.FreestyleResult result) {
		result = SIAQODB.Cast<GameEntities.FreestyleResult>().FirstOrDefault(fr => fr.results == freestyleResults && fr.truck == truck);
		return result != null;
	}
	
	public static bool FindDragResult(int round, GameEntities.FixtureRoundType round_type, int truck, out GameEntities.DragResult result) {
		result = SIAQODB.Cast<GameEntities.DragResult>().FirstOrDefault(dr => dr.round == round && dr.truck == truck && dr.roundType == round_type);
		return result != null;
	}
	
	public static bool FindDragResult(int round, int truck, out GameEntities.DragResult result) {
		result = SIAQODB.Cast<GameEntities.DragResult>().FirstOrDefault(dr => dr.round == round && dr.truck == truck);
		return result != null;
	}
	
	/// <summary>
	/// Pairs rows in OID order as (0,1), (2,3) and so on. The lower splitTotal in each pair wins,
	/// and a tie goes to the second row. For example, times {10.2, 9.8, 11.0, 11.0} give winners
	/// [row 1, row 3]. An odd number of rows gives null.
	/// </summary>
	public static bool FindBestDragResults1vs2(int round, out GameEntities.DragResult[] results) {
		IEnumerable<GameEntities.DragResult> all = from dr in siaqodb.Cast<GameEntities.DragResult>() where dr.round == round orderby dr.OID select dr;
		if(all.Count()%2 == 0 ) {
			List<GameEntities.DragResult> allList = all.ToList();
			List<GameEntities.DragResult> winners = new List<GameEntities.DragResult>();
			for ( int i = 0; i < all.Count(); i += 2 ) {
				if ( allList[i].splitTotal < allList[i+1].splitTotal ) {
					winners.Add(allList[i]);
				} else {
					winners.Add(allList[i+1]);
				}
			}
			results = winners.ToArray();
		} else {
			results = null;
		}
		return results != null;
	}
	
	/// <summary>
	/// Takes the level's fastest row: SetDragScore can leave several rows for one level.
	/// </summary>
	public static bool FindBestDragResult(int level, out GameEntities.DragResult result) {
		result = SIAQODB.Cast<GameEntities.DragResult>().Where(dr => dr.level == level).OrderBy(dr => dr.splitTotal).FirstOrDefault();
		return result != null;
	}
	
	/// <summary>
	/// OID 0 means no damage info. Otherwise the cache is tried first, and a catalog hit is added
	/// to the cache.
	/// </summary>
	public static bool FindDamageInfo(int oid, out DamageInfo result) {
		if ( oid == 0 ) {
			result = null;
			return false;
		}
		result = DamageInfoCache.GetInfo(oid);
		if ( result != null ) {
			return true;
		}
		result = SIAQODBI.Cast<InternalEntities.DamageInfo>().FirstOrDefault(d => d.OID == oid);
		if ( result != null ) {
			DamageInfoCache.AddInfo(oid, result);
		}
		return result != null;
	}
	
	public static bool SetDamageInfo(InternalEntities.DamageInfo damageInfo) {
		// Writes into the internal catalog store, not the save, and does not touch
		// DamageInfoCache.
		SIAQODBI.StoreObject(damageInfo);
		return true;
	}
	
	/// <summary>
	/// Adds up the freestyle points of each catalog level. Levels without a result add nothing, and
	/// the return value is always true.
	/// </summary>
	public static bool GetTotalFreestylePoints(out float points) {
		InternalEntities.LevelInfo[] allLevels;
		GameEntities.FreestyleResult fr = null;
		Levels(out allLevels);
		points = 0.0f;
		foreach ( InternalEntities.LevelInfo li in allLevels ) {
			if ( FindBestFreestyleResult(li.OID, out fr) ) {
				points += fr.points;
			}
		}
		return true;
	}
	
	/// <summary>
	/// Adds up the best splitTotal of each level and scales the sum by 1000. For example, bests of
	/// 12.5 and 10.25 give 22750.
	/// </summary>
	public static bool GetTotalDragTime(out float time) {
		InternalEntities.LevelInfo[] allLevels;
		GameEntities.DragResult dr = null;
		Levels(out allLevels);
		time = 0.0f;
		foreach ( InternalEntities.LevelInfo li in allLevels ) {
			if ( FindBestDragResult(li.OID, out dr) ) {
				time += dr.splitTotal;
			}
		}
		
		time = time * 1000f;
		return true;
	}
	
	/// <summary>
	/// Returns every stored address, whatever its banned flag, or null when the type is empty.
	/// </summary>
	public static bool GetBanned(out GameEntities.NetworkAddress[] result) {
		if ( SIAQODB.Count<GameEntities.NetworkAddress>() > 0 ) {
			result = (from n in SIAQODB.Cast<GameEntities.NetworkAddress>() select n).ToArray();
		} else {
			result = null;
		}
		return result != null;
	}
	
	public static bool SetBanned(string ipAddress) {
		// Updates the existing row for the address, or stores a new one, so one address keeps one
		// row.
		GameEntities.NetworkAddress n = SIAQODB.Cast<GameEntities.NetworkAddress>().FirstOrDefault(na => na.ipAddress == ipAddress);
		if ( n == null )
		{
			GameEntities.NetworkAddress new_ip = new GameEntities.NetworkAddress();
			new_ip.banned = true;
			new_ip.ipAddress = ipAddress;
			SIAQODB.StoreObject(new_ip);
		} else {
			n.banned = true;
			SIAQODB.StoreObject(n);
		}
		return true;
	}
	
	/// <summary>
	/// Deletes the row rather than clearing its flag. The return value is true whether or not a row
	/// existed.
	/// </summary>
	public static bool RemoveBanned(string ipAddress) {
		GameEntities.NetworkAddress n = SIAQODB.Cast<GameEntities.NetworkAddress>().FirstOrDefault(na => na.ipAddress == ipAddress);
		if(n != null) {
			SIAQODB.Delete(n);
		}
		return true;
	}
	
	public static bool IsBanned(string ipAddress) {
		GameEntities.NetworkAddress n = SIAQODB.Cast<GameEntities.NetworkAddress>().FirstOrDefault(na => na.ipAddress == ipAddress);
		if ( n != null ) {
			return n.banned;
		}
		return false;
	}
	
	public static bool GetReplay(string name, out GameEntities.ReplayData result) {
		result = SIAQODB.Cast<GameEntities.ReplayData>().FirstOrDefault(rd => rd.name == name);
		return result != null;
	}
	
	public static bool GetReplay(int oid, out GameEntities.ReplayData result) {
		result = SIAQODB.Cast<GameEntities.ReplayData>().FirstOrDefault(rd => rd.OID == oid);
		return result != null;
	}
	
	public static void DeleteReplay(string name) {
		GameEntities.ReplayData r = SIAQODB.Cast<GameEntities.ReplayData>().FirstOrDefault(rd => rd.name == name);
		if ( r != null ) {
			DeleteReplay(r);
		}
	}
	
	/// <summary>
	/// Deletes the object rows first, then each root, then the replay itself, so the rows nested in
	/// the replay go before the replay row.
	/// </summary>
	private static void DeleteReplay(GameEntities.ReplayData replay) {
		if ( replay.roots != null ) {
			foreach ( GameEntities.ReplayRootData root in replay.roots ) {
				if ( root.objects != null ) {
					foreach ( GameEntities.ReplayObjectData obj in root.objects ) {
						SIAQODB.Delete(obj);
					}
				}
				SIAQODB.Delete(root);
			}
		}
		SIAQODB.Delete(replay);
	}
	
	
	/// <summary>
	/// Removes any replay already stored under the same name before storing this one.
	/// </summary>
	public static void SaveReplay(GameEntities.ReplayData replay) {
		DeleteReplay(replay.name);
		SIAQODB.StoreObject(replay);
	}
	
	/// <summary>
	/// Runs each migration older than its threshold, then stamps the current version. For example,
	/// 1.01 restores purchases and then stamps, while 1.05 only stamps.
	/// </summary>
	public static void Update(float oldVersion) {
		if ( oldVersion < 1.02f) {
			Update_102_103();
		}
		SetVersion(StaticSettings.bundleVersion);
	}
	
	private static void Update_102_103() {
		Store.RestorePurchasesDevice();
	}
	
	/// <summary>
	/// PlayerPrefs receives the version passed in, which Update takes from
	/// StaticSettings.bundleVersion. The system property receives iPhoneExtra.Version, which
	/// ResetVersionSettings compares against.
	/// </summary>
	private static void SetVersion(float version) {
		PlayerPrefs.SetFloat("Version", version );
		Database.SetSystemProperty(Database.SystemPropertyEnum.Version, iPhoneExtra.Version );
	}
}
