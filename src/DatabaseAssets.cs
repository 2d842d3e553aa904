/*
 * Seeds the game's object store with a fixed catalogue of trucks, part upgrades, championships,
 * levels and each level's events, all written by the static Apply method. Apply closes and reopens
 * Database, builds each record with a hand-set OID, and writes it through
 * Database.SIAQODBI.StoreObject. It then flushes once and records the database-init system event,
 * so the order of work is open, store, flush, mark. The three SetDefaultUpgrades variants fill a
 * truck's five-by-five table of upgrade prefab names before that truck is stored, and the table's
 * rows follow the type numbers that Apply later gives to the upgrade records. Instance finds the
 * scene's component lazily, and RewardPercentage maps a level number onto a reward fraction.
 */
using UnityEngine;
using System;
using InternalEntities;

/// <summary>
/// Unity component that holds the catalogue data and the code that writes it. Apply and the
/// SetDefaultUpgrades helpers are static, so they run without a scene instance. RewardPercentage is
/// an instance method and needs one, reached through Instance or a direct reference.
/// </summary>
public class DatabaseAssets : MonoBehaviour
{
	/// <summary>
	/// Cached result of the scene search in Instance. It stays null until the getter first finds a
	/// component, and the getter searches again whenever this holds nothing.
	/// </summary>
	static DatabaseAssets instance;
	/// <summary>
	/// Starts as a zero-length array rather than null, so code reading Length or looping over it
	/// before anything is assigned sees an empty set instead of throwing. Being public, Unity
	/// serializes it and the Inspector can replace it.
	/// </summary>
	public TruckInfo[] trucks = new TruckInfo[0];
	/// <summary>
	/// Same default as trucks: an empty array, so a loop over it does nothing until real data is
	/// assigned.
	/// </summary>
	public UpgradeInfo[] upgrades = new UpgradeInfo[0];

	/// <summary>
	/// Lazy accessor for the scene's DatabaseAssets component. There is no Awake registration, so
	/// the first read pays for a scene search.
	/// </summary>
	public static DatabaseAssets Instance
	{
		get
		{
			// UnityEngine.Object overloads the bool conversion, so this test is true both when
			// nothing is cached and when the cached component has been destroyed. A destroyed
			// instance is therefore replaced by a fresh search rather than returned.
			if (!instance)
			{
				// Returns the first loaded active DatabaseAssets it finds, or null if the scene
				// has none. In that case the getter returns null and repeats the search on every
				// later read.
				instance = (DatabaseAssets) GameObject.FindObjectOfType(typeof(DatabaseAssets));
			}
				
			return instance;
		}
	}
	
	/// <summary>
	/// Gives a truck the standard upgrade table: five rows of five prefab names. Row order is
	/// engine, intake, exhaust, transmission, suspension, which matches the type values 0 to 4 that
	/// Apply gives those upgrades (transmission is type 3, suspension type 4). The column is the
	/// upgrade's index 0 to 4. Taking t by ref means the assignment reaches the caller's variable
	/// whether TruckInfo is a class or a struct. Any table the truck already held is replaced, not
	/// merged.
	/// </summary>
	public static void SetDefaultUpgrades(ref TruckInfo t)
	{
		// A new jagged array on each call, so two trucks given these defaults never share one row
		// array. Changing one truck's table leaves the others alone.
		t.upgradePrefab = new string[][] {
				new string[] { "engine_0",
				"engine_1",
				"engine_2",
				"engine_3",
				"engine_4" },

			new string[] { "intake_0",
				"intake_1",
				"intake_2",
				"intake_3",
				"intake_4" },

			new string[] { "exhaust_0",
				"exhaust_1",
				"exhaust_2",
				"exhaust_3",
				"exhaust_4" },

			new string[] { "transmission_0",
				"transmission_1",
				"transmission_2",
				"transmission_3",
				"transmission_4" },

			new string[] { "suspension_0",
				"suspension_1",
				"suspension_2",
				"suspension_3",
				"suspension_4" }

		};
	}

	/// <summary>
	/// Same table as SetDefaultUpgrades except the fifth row, where the suspension names carry the
	/// old_ prefix. Apply uses it for the five in-app trucks with OIDs 26 to 30.
	/// </summary>
	public static void SetDefaultUpgradesOldSchool(ref TruckInfo t)
	{
		// Rows 0 to 3 must stay in the same engine, intake, exhaust, transmission order as the
		// other variants, because the row number pairs with the upgrade type.
		t.upgradePrefab = new string[][] {
				new string[] { "engine_0",
				"engine_1",
				"engine_2",
				"engine_3",
				"engine_4" },
			
							new string[] { "intake_0",
				"intake_1",
				"intake_2",
				"intake_3",
				"intake_4" },
			
							new string[] { "exhaust_0",
				"exhaust_1",
				"exhaust_2",
				"exhaust_3",
				"exhaust_4" },
			
							new string[] { "transmission_0",
				"transmission_1",
				"transmission_2",
				"transmission_3",
				"transmission_4" },
			
							new string[] { "old_suspension_0",
				"old_suspension_1",
				"old_suspension_2",
				"old_suspension_3",
				"old_suspension_4" }
			
						};
	}

	/// <summary>
	/// Same table again, with only the suspension row swapped for star_ prefixed names. Apply uses
	/// it for the trucks with OIDs 22 and 25.
	/// </summary>
	public static void SetDefaultUpgradesShort(ref TruckInfo t)
	{
		// The first four rows are copies of the default rows. A change to one of them has to be
		// made in all three helpers to keep the variants in line.
		t.upgradePrefab = new string[][] {
				new string[] { "engine_0",
				"engine_1",
				"engine_2",
				"engine_3",
				"engine_4" },
			
							new string[] { "intake_0",
				"intake_1",
				"intake_2",
				"intake_3",
				"intake_4" },
			
							new string[] { "exhaust_0",
				"exhaust_1",
				"exhaust_2",
				"exhaust_3",
				"exhaust_4" },
			
							new string[] { "transmission_0",
				"transmission_1",
				"transmission_2",
				"transmission_3",
				"transmission_4" },
			
							new string[] { "star_suspension_0",
				"star_suspension_1",
				"star_suspension_2",
				"star_suspension_3",
				"star_suspension_4" }
			
						};
	}
	
    /// <summary>
    /// Writes the whole catalogue in one pass: 33 trucks, 25 upgrades, 2 championships, 16 levels
    /// and 32 events, in that order. Each record gets a literal or counter-made OID rather than one
    /// assigned by the store, so running Apply again produces the same keys. Nothing is flushed
    /// until every record has been handed to StoreObject.
    /// </summary>
    public static void Apply()
    {	    
	    // Display order counter for trucks. Each post-increment hands out the current value and
	    // then steps it, so the first truck gets 0 and the counter reads 1 afterwards. It is set
	    // by hand once later in the method.
	    int index = 0;

	    // The store is closed and reopened before any write, so every StoreObject call below runs
	    // against a connection opened by this method rather than one left from earlier use.
	    Database.Close();
		Database.Open();

        // One variable is reused for every truck. Each block assigns a new TruckInfo before
        // setting fields, so no value carries over from the previous truck.
        TruckInfo truckInfo;

		truckInfo = new TruckInfo();
		// required for update to work
		truckInfo.OID = 1;
		// Fields run in the same order in each truck block: name, body, chassis and logo prefab
		// names, body offset, lock state, price and power, purchase key, index, upgrade table,
		// store. A new truck added by copying a block must change all of them, OID included.
		truckInfo.displayName = "FIRESTONE 2010";
		truckInfo.body = "truck_bigfoot_firestone_2010";
		truckInfo.chassis = "chassis_bigfoot";
		truckInfo.logo = "logo_firestone2";
		
		// Offset of the body relative to the chassis. X is 0f for every truck in this method; only
		// Y and Z vary from truck to truck.
		truckInfo.bodyPositionX = 0f;
		truckInfo.bodyPositionY = 0.65f;
		truckInfo.bodyPositionZ = -0.24f;
		// Every truck is written locked, including the cheapest ones, so no truck is marked
		// unlocked in this seed data.
		truckInfo.unlocked = false;
		// Price tiers rise with horsepower through the list. OIDs 1 to 6 cost 150000 at 450, 7 to
		// 10 cost 175000 at 475, 11 to 16 and 33 cost 200000 at 500, 17 to 19 cost 225000 at 525,
		// 20 to 25 cost 250000 at 550, 31 and 32 cost 350000 at 550, and the in-app trucks 26 to
		// 30 cost 750000 at 700.
		truckInfo.cost = 150000;
		truckInfo.horsepower = 450;
		// purchaseKey is set by hand and does not follow OID. Here OID 1 has key 0, while OID 5
		// later has key 9 and the in-app trucks have keys 28 to 32.
		truckInfo.purchaseKey = 0;
	    // Gives this truck index 0 and moves the counter to 1. Trucks 1 to 25 take indexes 0 to 24
	    // in the order their blocks appear.
	    truckInfo.index = index++;
		// The upgrade table must be filled before StoreObject, so that the record is written with
		// it.
		SetDefaultUpgrades(ref truckInfo);
	    
		// Hands the finished record to the store. The local variable is then pointed at a new
		// object on the next line, so this record is not touched again.
		Database.SIAQODBI.StoreObject(truckInfo);
		truckInfo = new TruckInfo();
		// required for update to work
		truckInfo.OID = 2;
		truckInfo.displayName = "RISLONE DEFENDER";
		truckInfo.body = "truck_rislone_defender";
		truckInfo.chassis = "chassis_yellow";
		truckInfo.logo = "logo_rislone";
		truckInfo.bodyPositionX = 0f;
		truckInfo.bodyPositionY = 0.65f;
		truckInfo.bodyPositionZ = -0.32f;
		truckInfo.unlocked = false;
		truckInfo.cost = 150000;
		truckInfo.horsepower = 450;
		truckInfo.purchaseKey = 1;
		truckInfo.index = index++;
		SetDefaultUpgrades(ref truckInfo);

		Database.SIAQODBI.StoreObject(truckInfo);
		truckInfo = new TruckInfo();
		// required for update to work
		truckInfo.OID = 3;
		truckInfo.displayName = "USA-1 2012";
		truckInfo.body = "truck_USA1_2012";
		truckInfo.chassis = "chassis_USA";
		truckInfo.logo = "logo_usa1";
		truckInfo.bodyPositionX = 0f;
		truckInfo.bodyPositionY = 0.64f;
		truckInfo.bodyPositionZ = -0.24f;
		truckInfo.unlocked = false;
		truckInfo.cost = 150000;
		truckInfo.horsepower = 450;
		truckInfo.purchaseKey = 2;
		truckInfo.index = index++;
		SetDefaultUpgrades(ref truckInfo);
		Database.SIAQODBI.StoreObject(truckInfo);
		truckInfo = new TruckInfo();
		// required for update to work
		truckInfo.OID = 4;
		truckInfo.displayName = "BEARFOOT";
		truckInfo.body = "truck_Bearfoot";
		truckInfo.chassis = "chassis_Ganatic";
		truckInfo.logo = "logo_hallbrook";
		truckInfo.bodyPositionX = 0f;
		truckInfo.bodyPositionY = 0.69f;
		truckInfo.bodyPositionZ = -0.37f;
		truckInfo.unlocked = false;
		truckInfo.cost = 150000;
		truckInfo.horsepower = 450;
		truckInfo.purchaseKey = 3;
		truckInfo.index = index++;
		SetDefaultUpgrades(ref truckInfo);
		Database.SIAQODBI.StoreObject(truckInfo);

		// From here on the "required for update" note is absent from some blocks, but every truck
		// still sets its OID by hand in the same way.
		truckInfo = new TruckInfo();
		truckInfo.OID = 5;
		truckInfo.displayName = "OUTBACK THUNDA";
		truckInfo.body = "truck_outback";
		truckInfo.chassis = "chassis_yellow";
		truckInfo.logo = "logo_hallbrook";
		truckInfo.bodyPositionX = 0f;
		truckInfo.bodyPositionY = 0.64f;
		truckInfo.bodyPositionZ = -0.34f;
		truckInfo.unlocked = false;
		truckInfo.cost = 150000;
		truckInfo.horsepower = 450;
		// This truck's purchase key is 9 while its OID is 5, which shows that keys cannot be
		// derived from OID or index.
		truckInfo.purchaseKey = 9;
		truckInfo.index = index++;
		SetDefaultUpgrades(ref truckInfo);
		Database.SIAQODBI.StoreObject(truckInfo);

		truckInfo = new TruckInfo();
		truckInfo.OID = 6;
		truckInfo.displayName = "BIGFOOT #16";
		truckInfo.body = "truck_bigfoot_16";
		truckInfo.chassis = "chassis_bigfoot";
		truckInfo.logo = "logo_firestone";
		truckInfo.bodyPositionX = 0f;
		truckInfo.bodyPositionY = 0.64f;
		truckInfo.bodyPositionZ = -0.24f;
		truckInfo.unlocked = false;
		truckInfo.cost = 150000;
		truckInfo.horsepower = 450;
		truckInfo.purchaseKey = 4;
		truckInfo.index = index++;
		SetDefaultUpgrades(ref truckInfo);
		Database.SIAQODBI.StoreObject(truckInfo);
		
		// First truck of the 175000 tier. Cost and horsepower step up together, 25000 and 25 per
		// tier.
		truckInfo = new TruckInfo();
		truckInfo.OID = 7;
		truckInfo.displayName = "SNAKEBITE 2004";
		truckInfo.body = "truck_snakebite_2004";
		truckInfo.chassis = "chassis_bigfoot";
		truckInfo.logo = "logo_bigfoot";
		truckInfo.bodyPositionX = 0f;
		// A lower body Y than most trucks (0.48 against the usual 0.63 to 0.73). The offset is
		// tuned per body, so copying a block for a new body needs a new value here.
		truckInfo.bodyPositionY = 0.48f;
		truckInfo.bodyPositionZ = -0.23f;
		truckInfo.unlocked = false;
		truckInfo.cost = 175000;
		truckInfo.horsepower = 475;
		truckInfo.purchaseKey = 5;
		truckInfo.index = index++;
		SetDefaultUpgrades(ref truckInfo);
		Database.SIAQODBI.StoreObject(truckInfo);

		// Index here is 7, from the post-increment counter, which is one less than the OID 8
		// because the counter starts at 0.
		truckInfo = new TruckInfo();
		truckInfo.OID = 8;
		truckInfo.displayName = "BIGFOOT SUMMIT";
		truckInfo.body = "truck_bigfoot_summit_2010";
		truckInfo.chassis = "chassis_bigfoot";
		truckInfo.logo = "logo_bigfoot";
		truckInfo.bodyPositionX = 0f;
		truckInfo.bodyPositionY = 0.68f;
		truckInfo.bodyPositionZ = -0.24f;
		truckInfo.unlocked = false;
		truckInfo.cost = 175000;
		truckInfo.horsepower = 475;
		truckInfo.purchaseKey = 6;
		truckInfo.index = index++;
		SetDefaultUpgrades(ref truckInfo);
		Database.SIAQODBI.StoreObject(truckInfo);
		truckInfo = new TruckInfo();
		// required for update to work
		truckInfo.OID = 9;
		truckInfo.displayName = "FIRESTONE 2007";
		truckInfo.body = "truck_bigfoot_firestone_2007";
		truckInfo.chassis = "chassis_bigfoot";
		truckInfo.logo = "logo_bigfoot";
		truckInfo.bodyPositionX = 0f;
		truckInfo.bodyPositionY = 0.68f;
		truckInfo.bodyPositionZ = -0.24f;
		truckInfo.unlocked = false;
		truckInfo.cost = 175000;
		truckInfo.horsepower = 475;
		truckInfo.purchaseKey = 7;
		truckInfo.index = index++;
		SetDefaultUpgrades(ref truckInfo);
		Database.SIAQODBI.StoreObject(truckInfo);
		truckInfo = new TruckInfo();
		// required for update to work
		truckInfo.OID = 10;
		truckInfo.displayName = "WESTERN RENEGADE";
		truckInfo.body = "truck_WesternRenegrade";
		truckInfo.chassis = "chassis_Western";
		truckInfo.logo = "logo_bigfoot";
		truckInfo.bodyPositionX = 0f;
		truckInfo.bodyPositionY = 0.63f;
		truckInfo.bodyPositionZ = -0.05f;
		truckInfo.unlocked = false;
		truckInfo.cost = 175000;
		truckInfo.horsepower = 475;
		truckInfo.purchaseKey = 10;
		truckInfo.index = index++;
		SetDefaultUpgrades(ref truckInfo);
		Database.SIAQODBI.StoreObject(truckInfo);
		truckInfo = new TruckInfo();
		// required for update to work
		truckInfo.OID = 11;
		truckInfo.displayName = "BIGFOOT ODYSSEY";
		truckInfo.body = "truck_bigfoot_odyssey";
		truckInfo.chassis = "chassis_bigfoot";
		truckInfo.logo = "logo_bigfoot";
		truckInfo.bodyPositionX = 0f;
		truckInfo.bodyPositionY = 0.63f;
		truckInfo.bodyPositionZ = -0.24f;
		truckInfo.unlocked = false;
		// Start of the 200000 tier at 500 horsepower, OIDs 11 to 16.
		truckInfo.cost = 200000;
		truckInfo.horsepower = 500;
		truckInfo.purchaseKey = 11;
		truckInfo.index = index++;
		SetDefaultUpgrades(ref truckInfo);
		Database.SIAQODBI.StoreObject(truckInfo);

		truckInfo = new TruckInfo();
		truckInfo.OID = 12;
		truckInfo.displayName = "CAROLINA CRUSHER";
		truckInfo.body = "truck_CarolinaCrusher";
		truckInfo.chassis = "chassis_Ganatic";
		truckInfo.logo = "logo_hallbrook";
		truckInfo.bodyPositionX = 0f;
		truckInfo.bodyPositionY = 0.69f;
		truckInfo.bodyPositionZ = -0.36f;
		truckInfo.unlocked = false;
		truckInfo.cost = 200000;
		truckInfo.horsepower = 500;
		truckInfo.purchaseKey = 12;
		truckInfo.index = index++;
		SetDefaultUpgrades(ref truckInfo);
		Database.SIAQODBI.StoreObject(truckInfo);
		truckInfo = new TruckInfo();
		// required for update to work
		truckInfo.OID = 13;
		truckInfo.displayName = "BIGFOOT MFWD";
		truckInfo.body = "truck_bigfoot_mfwd_2010";
		truckInfo.chassis = "chassis_bigfoot";
		truckInfo.logo = "logo_bigfoot";
		truckInfo.bodyPositionX = 0f;
		truckInfo.bodyPositionY = 0.64f;
		truckInfo.bodyPositionZ = -0.24f;
		truckInfo.unlocked = false;
		truckInfo.cost = 200000;
		truckInfo.horsepower = 500;
		truckInfo.purchaseKey = 13;
		truckInfo.index = index++;
		SetDefaultUpgrades(ref truckInfo);
		Database.SIAQODBI.StoreObject(truckInfo);
		truckInfo = new TruckInfo();
		// required for update to work
		truckInfo.OID = 14;
		truckInfo.displayName = "MONSTER MAYHEM";
		truckInfo.body = "truck_MonsterMayhem";
		truckInfo.chassis = "chassis_Ganatic";
		truckInfo.logo = "logo_hallbrook";
		truckInfo.bodyPositionX = 0f;
		truckInfo.bodyPositionY = 0.64f;
		truckInfo.bodyPositionZ = -0.24f;
		truckInfo.unlocked = false;
		truckInfo.cost = 200000;
		truckInfo.horsepower = 500;
		truckInfo.purchaseKey = 14;
		truckInfo.index = index++;
		SetDefaultUpgrades(ref truckInfo);
		Database.SIAQODBI.StoreObject(truckInfo);
		truckInfo = new TruckInfo();
		// required for update to work
		truckInfo.OID = 15;
		truckInfo.displayName = "RAMPAGE";
		truckInfo.body = "truck_rampage";
		truckInfo.chassis = "chassis_Ganatic";
		truckInfo.logo = "logo_hallbrook";
		truckInfo.bodyPositionX = 0f;
		truckInfo.bodyPositionY = 0.67f;
		truckInfo.bodyPositionZ = -0.34f;
		truckInfo.unlocked = false;
		truckInfo.cost = 200000;
		truckInfo.horsepower = 500;
		truckInfo.purchaseKey = 15;
		truckInfo.index = index++;
		SetDefaultUpgrades(ref truckInfo);
		Database.SIAQODBI.StoreObject(truckInfo);
		truckInfo = new TruckInfo();
		// required for update to work
		truckInfo.OID = 16;
		truckInfo.displayName = "BIGFOOT BADBOY";
		truckInfo.body = "truck_Bigfoot_CFP2010";
		truckInfo.chassis = "chassis_bigfoot";
		truckInfo.logo = "logo_bigfoot";
		truckInfo.bodyPositionX = 0f;
		truckInfo.bodyPositionY = 0.66f;
		truckInfo.bodyPositionZ = -0.24f;
		truckInfo.unlocked = false;
		truckInfo.cost = 200000;
		truckInfo.horsepower = 500;
		truckInfo.purchaseKey = 16;
		truckInfo.index = index++;
		SetDefaultUpgrades(ref truckInfo);
		Database.SIAQODBI.StoreObject(truckInfo);
		// Start of the 225000 tier at 525 horsepower, OIDs 17 to 19.
		truckInfo = new TruckInfo();
		// required for update to work
		truckInfo.OID = 17;
		truckInfo.displayName = "CAPTAIN USA";
		truckInfo.body = "truck_CaptainUSA";
		truckInfo.chassis = "chassis_CaptainUSA";
		truckInfo.logo = "logo_hallbrook";
		truckInfo.bodyPositionX = 0f;
		truckInfo.bodyPositionY = 0.64f;
		truckInfo.bodyPositionZ = -0.04f;
		truckInfo.unlocked = false;
		truckInfo.cost = 225000;
		truckInfo.horsepower = 525;
		truckInfo.purchaseKey = 17;
		truckInfo.index = index++;
		SetDefaultUpgrades(ref truckInfo);
		Database.SIAQODBI.StoreObject(truckInfo);
		truckInfo = new TruckInfo();
		// required for update to work
		truckInfo.OID = 18;
		truckInfo.displayName = "MONSTER PATROL";
		truckInfo.body = "truck_MonsterPatrol";
		truckInfo.chassis = "chassis_Green";
		truckInfo.logo = "logo_hallbrook";
		truckInfo.bodyPositionX = 0f;
		truckInfo.bodyPositionY = 0.66f;
		truckInfo.bodyPositionZ = -0.40f;
		truckInfo.unlocked = false;
		truckInfo.cost = 225000;
		truckInfo.horsepower = 525;
		truckInfo.purchaseKey = 18;
		truckInfo.index = index++;
		SetDefaultUpgrades(ref truckInfo);
		Database.SIAQODBI.StoreObject(truckInfo);
		truckInfo = new TruckInfo();
		// required for update to work
		truckInfo.OID = 19;
		truckInfo.displayName = "BLACK WIDOW";
		truckInfo.body = "truck_BlackWidow";
		truckInfo.chassis = "chassis_Ganatic";
		truckInfo.logo = "logo_hallbrook";
		truckInfo.bodyPositionX = 0f;
		truckInfo.bodyPositionY = 0.72f;
		truckInfo.bodyPositionZ = -0.49f;
		truckInfo.unlocked = false;
		truckInfo.cost = 225000;
		truckInfo.horsepower = 525;
		truckInfo.purchaseKey = 19;
		truckInfo.index = index++;
		SetDefaultUpgrades(ref truckInfo);
		Database.SIAQODBI.StoreObject(truckInfo);

		// Start of the 250000 tier at 550 horsepower, OIDs 20 to 25.
		truckInfo = new TruckInfo();
		truckInfo.OID = 20;
		truckInfo.displayName = "BIGFOOT #18";
		truckInfo.body = "truck_bigfoot_18";
		truckInfo.chassis = "chassis_bigfoot";
		truckInfo.logo = "logo_bigfoot";
		truckInfo.bodyPositionX = 0f;
		truckInfo.bodyPositionY = 0.68f;
		truckInfo.bodyPositionZ = -0.34f;
		truckInfo.unlocked = false;
		truckInfo.cost = 250000;
		truckInfo.horsepower = 550;
		truckInfo.purchaseKey = 20;
		truckInfo.index = index++;
		SetDefaultUpgrades(ref truckInfo);
		Database.SIAQODBI.StoreObject(truckInfo);
		truckInfo = new TruckInfo();
		// required for update to work
		truckInfo.OID = 21;
		truckInfo.displayName = "SNAKEBITE 2009";
		truckInfo.body = "truck_snakebite_2009";
		truckInfo.chassis = "chassis_bigfoot";
		truckInfo.logo = "logo_bigfoot";
		truckInfo.bodyPositionX = 0f;
		truckInfo.bodyPositionY = 0.48f;
		truckInfo.bodyPositionZ = -0.15f;
		truckInfo.unlocked = false;
		truckInfo.cost = 250000;
		truckInfo.horsepower = 550;
		truckInfo.purchaseKey = 21;
		truckInfo.index = index++;
		SetDefaultUpgrades(ref truckInfo);
		Database.SIAQODBI.StoreObject(truckInfo);

		truckInfo = new TruckInfo();
		truckInfo.OID = 22;
		truckInfo.displayName = "CALIFORNIA KID";
		truckInfo.body = "truck_CalforniaKid";
		truckInfo.chassis = "chassis_Straight";
		truckInfo.logo = "logo_bigfoot";
		truckInfo.bodyPositionX = 0f;
		truckInfo.bodyPositionY = 0.69f;
		truckInfo.bodyPositionZ = -0.03f;
		truckInfo.unlocked = false;
		truckInfo.cost = 250000;
		truckInfo.horsepower = 550;
		truckInfo.purchaseKey = 22;
		truckInfo.index = index++;
		// Uses the star_ suspension table instead of the default, as does the truck with OID 25.
		// The engine, intake, exhaust and transmission rows are the same as the default.
		SetDefaultUpgradesShort(ref truckInfo);
		Database.SIAQODBI.StoreObject(truckInfo);
		truckInfo = new TruckInfo();
		// required for update to work
		truckInfo.OID = 23;
		truckInfo.displayName = "BOOGEY VAN";
		truckInfo.body = "truck_BoogeyVan";
		truckInfo.chassis = "chassis_Ganatic";
		truckInfo.logo = "logo_hallbrook";
		truckInfo.bodyPositionX = 0f;
		// The only negative body Y in the list, and the one with the lowest offset. It is a
		// per-body value like the rest.
		truckInfo.bodyPositionY = -0.10f;
		truckInfo.bodyPositionZ = -0.5f;
		truckInfo.unlocked = false;
		truckInfo.cost = 250000;
		truckInfo.horsepower = 550;
		truckInfo.purchaseKey = 23;
		truckInfo.index = index++;
		SetDefaultUpgrades(ref truckInfo);
		Database.SIAQODBI.StoreObject(truckInfo);
		truckInfo = new TruckInfo();
		// required for update to work
		truckInfo.OID = 24;
		truckInfo.displayName = "WILD THANG";
		truckInfo.body = "truck_Wildthang";
		truckInfo.chassis = "chassis_Ganatic";
		truckInfo.logo = "logo_hallbrook";
		truckInfo.bodyPositionX = 0f;
		// A body Y of 0.15f and a positive Z, well apart from the usual values, again set per
		// body.
		truckInfo.bodyPositionY = 0.15f;
		truckInfo.bodyPositionZ = 0.04f;
		truckInfo.unlocked = false;
		truckInfo.cost = 250000;
		truckInfo.horsepower = 550;
		truckInfo.purchaseKey = 24;
		truckInfo.index = index++;
		SetDefaultUpgrades(ref truckInfo);
		Database.SIAQODBI.StoreObject(truckInfo);
		truckInfo = new TruckInfo();
		// required for update to work
		truckInfo.OID = 25;
		truckInfo.displayName = "ROCKSTAR";
		truckInfo.body = "truck_RockStar";
		truckInfo.chassis = "chassis_Straightred";
		truckInfo.logo = "logo_bigfoot";
		truckInfo.bodyPositionX = 0f;
		truckInfo.bodyPositionY = 0.73f;
		truckInfo.bodyPositionZ = -0.46f;
		truckInfo.unlocked = false;
		truckInfo.cost = 250000;
		truckInfo.horsepower = 550;
		// The counter gives this truck index 24, the last value it hands out before the in-app
		// block.
		truckInfo.purchaseKey = 7;
		truckInfo.index = index++;
		SetDefaultUpgradesShort(ref truckInfo);
		Database.SIAQODBI.StoreObject(truckInfo);

		// Start of the in-app trucks, OIDs 26 to 30. Each sets inappPrice and isInApp and uses a
		// literal index in place of the counter, so the counter stays at 25 through this block.
		truckInfo = new TruckInfo();
		truckInfo.OID = 26;
		truckInfo.displayName = "BIGFOOT #1";
		truckInfo.body = "truck_Bigfoot1_1989";
		truckInfo.chassis = "chassis_OldSkoolBig";
		truckInfo.logo = "logo_bigfoot";
		truckInfo.bodyPositionX = 0f;
		truckInfo.bodyPositionY = 0.50f;
		truckInfo.bodyPositionZ = -0.14f;
		truckInfo.unlocked = false;
		// In these blocks the purchase key is set before cost, the reverse of the other trucks.
		// Field order has no effect on the stored record.
		truckInfo.purchaseKey = 28;
		truckInfo.cost = 750000;
		truckInfo.horsepower = 700;
		// inappPrice is a display string here, unlike UpgradeInfo.inAppPrice, which Apply sets as
		// a float.
		truckInfo.inappPrice = "$0.99";
		truckInfo.isInApp = true;
	    // A literal index. The five in-app trucks take 26, 25, 27, 28 and 29 in block order, so
	    // this first block is not the first in index order: the USA-1 truck with OID 27 sits at
	    // index 25.
	    truckInfo.index = 26;
		// The old_ suspension table, used by all five in-app trucks.
		SetDefaultUpgradesOldSchool(ref truckInfo);
		Database.SIAQODBI.StoreObject(truckInfo);

		truckInfo = new TruckInfo();
		truckInfo.OID = 27;
		truckInfo.displayName = "USA-1";
		truckInfo.body = "truck_USA1_1970";
		truckInfo.chassis = "chassis_OLDUSA";
		truckInfo.logo = "logo_bigfoot";
		truckInfo.bodyPositionX = 0f;
		truckInfo.bodyPositionY = 0.60f;
		truckInfo.bodyPositionZ = -0.14f;
		truckInfo.unlocked = false;
		truckInfo.purchaseKey = 29;
		truckInfo.cost = 750000;
		truckInfo.horsepower = 700;
		truckInfo.inappPrice = "$0.99";
		truckInfo.isInApp = true;
	    // Index 25 is lower than the 26 given to the truck above, so sorting by index puts this
	    // truck before that one.
	    truckInfo.index = 25;
		SetDefaultUpgradesOldSchool(ref truckInfo);
		Database.SIAQODBI.StoreObject(truckInfo);

		truckInfo = new TruckInfo();
		truckInfo.OID = 28;
		truckInfo.displayName = "CAROLINA CRUSHER 1980";
		truckInfo.body = "truck_CarolinaCrusher_1988";
		truckInfo.chassis = "chassis_OLD 2";
		truckInfo.logo = "logo_hallbrook";
		truckInfo.bodyPositionX = 0f;
		truckInfo.bodyPositionY = 0.64f;
		truckInfo.bodyPositionZ = -0.44f;
		truckInfo.unlocked = false;
		truckInfo.purchaseKey = 30;
		truckInfo.cost = 750000;
		truckInfo.horsepower = 700;
		truckInfo.inappPrice = "$0.99";
		truckInfo.isInApp = true;
	    // Index 27 for OID 28. Indexes 25 to 29 are spread across OIDs 26 to 30 out of OID order.
	    truckInfo.index = 27;
		SetDefaultUpgradesOldSchool(ref truckInfo);
		Database.SIAQODBI.StoreObject(truckInfo);

		truckInfo = new TruckInfo();
		truckInfo.OID = 29;
		truckInfo.displayName = "USA-1 1988";
		truckInfo.body = "truck_USA1_1988";
		truckInfo.chassis = "chassis_OLDUSA";
		truckInfo.logo = "logo_usa1";
		truckInfo.bodyPositionX = 0f;
		truckInfo.bodyPositionY = 0.66f;
		truckInfo.bodyPositionZ = -0.44f;
		truckInfo.unlocked = false;
		truckInfo.purchaseKey = 31;
		truckInfo.cost = 750000;
		truckInfo.horsepower = 700;
		truckInfo.inappPrice = "$0.99";
		truckInfo.isInApp = true;
	    truckInfo.index = 28;
		SetDefaultUpgradesOldSchool(ref truckInfo);
		Database.SIAQODBI.StoreObject(truckInfo);

		truckInfo = new TruckInfo();
		truckInfo.OID = 30;
		truckInfo.displayName = "BEARFOOT 1980";
		truckInfo.body = "truck_Bearfoot_1988";
		truckInfo.chassis = "chassis_OLD 2";
		truckInfo.logo = "logo_hallbrook";
		truckInfo.bodyPositionX = 0f;
		truckInfo.bodyPositionY = 0.63f;
		truckInfo.bodyPositionZ = -0.44f;
		truckInfo.unlocked = false;
		truckInfo.purchaseKey = 32;
		truckInfo.cost = 750000;
		truckInfo.horsepower = 700;
		truckInfo.inappPrice = "$0.99";
		truckInfo.isInApp = true;
	    truckInfo.index = 29;
		SetDefaultUpgradesOldSchool(ref truckInfo);
		Database.SIAQODBI.StoreObject(truckInfo);

		// After the in-app block, trucks go back to the counter once it has been reset below.
		truckInfo = new TruckInfo();
		truckInfo.OID = 31;
		truckInfo.displayName = "BIGFOOT SPEED ENERGY";
		truckInfo.body = "truck_bigfoot_SPEED";
		truckInfo.chassis = "chassis_bigfootSpeed";
		truckInfo.logo = "logo_hallbrook";
		truckInfo.bodyPositionX = 0f;
		truckInfo.bodyPositionY = 0.68f;
		truckInfo.bodyPositionZ = -0.34f;
		truckInfo.unlocked = false;
		// 350000 at 550 horsepower: a higher price than the 250000 trucks with the same power.
		truckInfo.cost = 350000;
		truckInfo.horsepower = 550;
		// Keys 25, 26 and 27 go to OIDs 31, 32 and 33, filling the gap left before the in-app
		// trucks' keys 28 to 32.
		truckInfo.purchaseKey = 25;
		// The counter resumes here, past the in-app trucks' literal indexes 25 to 29, so this truck
		// gets 30.
		index = 30;
		// With the counter at 30 this gives 30, and the next two trucks get 31 and 32.
		truckInfo.index = index++;
		SetDefaultUpgrades(ref truckInfo);
		Database.SIAQODBI.StoreObject(truckInfo);
		
		truckInfo = new TruckInfo();
		truckInfo.OID = 32;
		truckInfo.displayName = "BIGFOOT VICOR";
		truckInfo.body = "truck_bigfoot_Vicor";
		truckInfo.chassis = "chassis_bigfoot";
		truckInfo.logo = "logo_hallbrook";
		truckInfo.bodyPositionX = 0f;
		truckInfo.bodyPositionY = 0.68f;
		truckInfo.bodyPositionZ = -0.34f;
		truckInfo.unlocked = false;
		truckInfo.cost = 350000;
		truckInfo.horsepower = 550;
		truckInfo.purchaseKey = 26;
		truckInfo.index = index++;
		SetDefaultUpgrades(ref truckInfo);
		Database.SIAQODBI.StoreObject(truckInfo);
		
		truckInfo = new TruckInfo();
		truckInfo.OID = 33;
		truckInfo.displayName = "BAD HABIT";
		truckInfo.body = "truck_badhabit";
		truckInfo.chassis = "chassis_Badhabit";
		truckInfo.logo = "logo_bigfoot";
		truckInfo.bodyPositionX = 0f;
		truckInfo.bodyPositionY = 0.64f;
		truckInfo.bodyPositionZ = -0.24f;
		truckInfo.unlocked = false;
		// OID 33 goes back to the 200000 price and 500 horsepower of the earlier tier, even though
		// it is stored last.
		truckInfo.cost = 200000;
		truckInfo.horsepower = 500;
		truckInfo.purchaseKey = 27;
		truckInfo.index = index++;
		SetDefaultUpgrades(ref truckInfo);
		Database.SIAQODBI.StoreObject(truckInfo);

		// Upgrade records: five per part type, 25 in all, with OIDs from one running counter that
		// starts at 1. Types are stored in the order engine, intake, exhaust, suspension,
		// transmission. Since suspension comes before transmission, suspension takes OIDs 16 to 20
		// and transmission 21 to 25, so OID order does not match type order.
		UpgradeInfo upgrade;
        int id;
        
        // ENGINE UPGRADES
        id = 1;
		// A new object for each upgrade, for the same reason as the trucks: each StoreObject gets
		// its own record.
		upgrade = new UpgradeInfo();
		// Post-increment hands out 1 for this record and leaves id at 2, so the five engine
		// records take OIDs 1 to 5.
		upgrade.OID = id++;
	    // Type 0 is the engine row of each truck's upgrade table, and index 0 is the first column,
	    // so this record matches the name engine_0 there.
	    upgrade.type = 0;
	    upgrade.index = 0;
		upgrade.prefab = "engine_0";
		// Engine and intake records use the part prefab as their icon. Exhaust and suspension name
		// separate icon prefabs, and transmission writes the same name out as a literal.
		upgrade.prefab_icon = upgrade.prefab;
		// Only index 0 of each type is written unlocked with cost 0, giving every truck a free
		// starting part in all five slots.
		upgrade.unlocked = true;
		upgrade.cost = 0;
		// The added horsepower rises with index: 80, 100, 160, 220, 280 for engines.
		upgrade.horsepower = 80;
		// Scale and vertical offset for drawing this part in a list. The engine scale shrinks from
		// 0.8 to 0.74 across indexes 0 to 3 and stays at 0.74 for index 4.
		upgrade.listScale = 0.8f;
		upgrade.listYOffest = 0f;
		upgrade.inAppPrice = 0f;
		upgrade.displayName = "ENGINE";
		Database.SIAQODBI.StoreObject(upgrade);
		
		upgrade = new UpgradeInfo();
		upgrade.OID = id++;
	    upgrade.type = 0;
	    upgrade.index = 1;
		upgrade.prefab = "engine_1";
		upgrade.prefab_icon = upgrade.prefab;
		upgrade.unlocked = false;
		upgrade.cost = 51500;
		upgrade.horsepower = 100;
		upgrade.listScale = 0.78f;
		upgrade.listYOffest = 0f;
		upgrade.inAppPrice = 0f;
		upgrade.displayName = "ENGINE";
		Database.SIAQODBI.StoreObject(upgrade);
		
		upgrade = new UpgradeInfo();
		upgrade.OID = id++;
	    upgrade.type = 0;
	    upgrade.index = 2;
		upgrade.prefab = "engine_2";
		upgrade.prefab_icon = upgrade.prefab;
		upgrade.unlocked = false;
		upgrade.cost = 82400;
		upgrade.horsepower = 160;
		upgrade.listScale = 0.76f;
		upgrade.listYOffest = 0f;
		upgrade.inAppPrice = 0f;
		upgrade.displayName = "ENGINE";
		Database.SIAQODBI.StoreObject(upgrade);
		
		upgrade = new UpgradeInfo();
		upgrade.OID = id++;
	    upgrade.type = 0;
	    upgrade.index = 3;
		upgrade.prefab = "engine_3";
		upgrade.prefab_icon = upgrade.prefab;
		upgrade.unlocked = false;
		upgrade.cost = 113300;
		upgrade.horsepower = 220;
		upgrade.listScale = 0.74f;
		// An integer literal, converted implicitly to float, so the offset is 4f. The engine
		// indexes 3 and 4 are the only records whose offset is a whole number rather than a small
		// fraction.
		upgrade.listYOffest = 4;
		// Indexes 3 and 4 of every type carry 0.99f here, while indexes 0 to 2 carry 0f.
		upgrade.inAppPrice = 0.99f;
		upgrade.displayName = "ENGINE";
		Database.SIAQODBI.StoreObject(upgrade);
		
		upgrade = new UpgradeInfo();
		upgrade.OID = id++;
	    upgrade.type = 0;
	    upgrade.index = 4;
		upgrade.prefab = "engine_4";
		upgrade.prefab_icon = upgrade.prefab;
		upgrade.unlocked = false;
		// The same cost as index 3, so indexes 3 and 4 of each type are priced equally and differ
		// only in horsepower (220 against 280 here).
		upgrade.cost = 113300;
		upgrade.horsepower = 280;
		upgrade.listScale = 0.74f;
		upgrade.listYOffest = 4;
		upgrade.inAppPrice = 0.99f;
		upgrade.displayName = "ENGINE";
		Database.SIAQODBI.StoreObject(upgrade);
		
		// INTAKE UPGRADES
		upgrade = new UpgradeInfo();
		// id continues from the engines, so the intake records take OIDs 6 to 10 without a reset.
		upgrade.OID = id++;
	    upgrade.type = 1;
	    upgrade.index = 0;
		upgrade.prefab = "intake_0";
		upgrade.prefab_icon = upgrade.prefab;
		upgrade.unlocked = true;
		upgrade.cost = 0;
		// Intake horsepower runs 46, 73, 105, 123, 150 across indexes 0 to 4.
		upgrade.horsepower = 46;
		upgrade.listScale = 0.8f;
		upgrade.listYOffest = 0.08f;
		upgrade.inAppPrice = 0f;
		upgrade.displayName = "INTAKE";
		Database.SIAQODBI.StoreObject(upgrade);
		
		upgrade = new UpgradeInfo();
		upgrade.OID = id++;
	    upgrade.type = 1;
	    upgrade.index = 1;
		upgrade.prefab = "intake_1";
		upgrade.prefab_icon = upgrade.prefab;
		upgrade.unlocked = false;
		upgrade.cost = 37600;
		upgrade.horsepower = 73;
		upgrade.listScale = 0.78f;
		upgrade.listYOffest = 0.08f;
		upgrade.inAppPrice = 0f;
		upgrade.displayName = "INTAKE";
		Database.SIAQODBI.StoreObject(upgrade);
		
		upgrade = new UpgradeInfo();
		upgrade.OID = id++;
	    upgrade.type = 1;
	    upgrade.index = 2;
		upgrade.prefab = "intake_2";
		upgrade.prefab_icon = upgrade.prefab;
		upgrade.unlocked = false;
		upgrade.cost = 54000;
		upgrade.horsepower = 105;
		// Intake scale drops from 0.78 to 0.63 at index 2 and stays there for indexes 3 and 4.
		upgrade.listScale = 0.63f;
		upgrade.listYOffest = 0.05f;
		upgrade.inAppPrice = 0f;
		upgrade.displayName = "INTAKE";
		Database.SIAQODBI.StoreObject(upgrade);
		
		upgrade = new UpgradeInfo();
		upgrade.OID = id++;
	    upgrade.type = 1;
	    upgrade.index = 3;
		upgrade.prefab = "intake_3";
		upgrade.prefab_icon = upgrade.prefab;
		upgrade.unlocked = false;
		upgrade.cost = 63345;
		upgrade.horsepower = 123;
		upgrade.listScale = 0.63f;
		upgrade.listYOffest = 0.01f;
		upgrade.inAppPrice = 0.99f;
		upgrade.displayName = "INTAKE";
		Database.SIAQODBI.StoreObject(upgrade);
		
		upgrade = new UpgradeInfo();
		upgrade.OID = id++;
	    upgrade.type = 1;
	    upgrade.index = 4;
		upgrade.prefab = "intake_4";
		upgrade.prefab_icon = upgrade.prefab;
		upgrade.unlocked = false;
		upgrade.cost = 63345;
		upgrade.horsepower = 150;
		upgrade.listScale = 0.63f;
		upgrade.listYOffest = 0.01f;
		upgrade.inAppPrice = 0.99f;
		upgrade.displayName = "INTAKE";
		Database.SIAQODBI.StoreObject(upgrade);
		
		// EXHAUST UPGRADES
		upgrade = new UpgradeInfo();
		// Exhaust OIDs run 11 to 15. Type 2 is the third row of each truck's table.
		upgrade.OID = id++;
	    upgrade.type = 2;
	    upgrade.index = 0;
		upgrade.prefab = "exhaust_0";
		// Exhaust names a separate icon prefab for each index instead of reusing the part prefab.
		upgrade.prefab_icon = "exhaust_icon_0";
		upgrade.unlocked = true;
		upgrade.cost = 0;
		upgrade.horsepower = 12;
		upgrade.listScale = 0.63f;
		upgrade.listYOffest = 0.01f;
		upgrade.inAppPrice = 0f;
		upgrade.displayName = "EXHAUST";
		Database.SIAQODBI.StoreObject(upgrade);
		
		upgrade = new UpgradeInfo();
		upgrade.OID = id++;
	    upgrade.type = 2;
	    upgrade.index = 1;
		upgrade.prefab = "exhaust_1";
		upgrade.prefab_icon = "exhaust_icon_1";
		upgrade.unlocked = false;
		upgrade.cost = 12400;
		upgrade.horsepower = 24;
		upgrade.listScale = 0.63f;
		upgrade.listYOffest = 0.01f;
		upgrade.inAppPrice = 0f;
		upgrade.displayName = "EXHAUST";
		Database.SIAQODBI.StoreObject(upgrade);
		
		upgrade = new UpgradeInfo();
		upgrade.OID = id++;
	    upgrade.type = 2;
	    upgrade.index = 2;
		upgrade.prefab = "exhaust_2";
		upgrade.prefab_icon = "exhaust_icon_2";
		upgrade.unlocked = false;
		upgrade.cost = 18500;
		upgrade.horsepower = 36;
		upgrade.listScale = 0.63f;
		upgrade.listYOffest = 0.01f;
		upgrade.inAppPrice = 0f;
		upgrade.displayName = "EXHAUST";
		Database.SIAQODBI.StoreObject(upgrade);
		
		upgrade = new UpgradeInfo();
		upgrade.OID = id++;
		upgrade.type = 2;
	    upgrade.index = 3;
		upgrade.prefab = "exhaust_3";
		upgrade.prefab_icon = "exhaust_icon_3";
		upgrade.unlocked = false;
		upgrade.cost = 22660;
		upgrade.horsepower = 44;
		upgrade.listScale = 0.63f;
		upgrade.listYOffest = 0.01f;
		upgrade.inAppPrice = 0.99f;
		upgrade.displayName = "EXHAUST";
		Database.SIAQODBI.StoreObject(upgrade);
		
		upgrade = new UpgradeInfo();
		upgrade.OID = id++;
	    upgrade.type = 2;
	    upgrade.index = 4;
		upgrade.prefab = "exhaust_4";
		upgrade.prefab_icon = "exhaust_icon_4";
		upgrade.unlocked = false;
		upgrade.cost = 22660;
		// The jump from index 3 to index 4 is the largest in this type: 44 to 80 horsepower at an
		// unchanged cost of 22660.
		upgrade.horsepower = 80;
		upgrade.listScale = 0.63f;
		upgrade.listYOffest = 0.01f;
		upgrade.inAppPrice = 0.99f;
		upgrade.displayName = "EXHAUST";
		Database.SIAQODBI.StoreObject(upgrade);
		
		// SUSPENSION UPGRADES
		upgrade = new UpgradeInfo();
		// Suspension comes next in storage order but has type 4, the fifth table row, so its OIDs
		// are 16 to 20.
		upgrade.OID = id++;
		upgrade.type = 4;
	    upgrade.index = 0;
		// These names match only the default table. Trucks given the old_ or star_ suspension rows
		// have names in their table that differ from the prefab fields set here.
		upgrade.prefab = "suspension_0";
		upgrade.prefab_icon = "suspension_icon_0";
		upgrade.unlocked = true;
		upgrade.cost = 0;
		upgrade.horsepower = 12;
		// The scale is 1f for every suspension and transmission record, against the smaller values
		// used for the other types.
		upgrade.listScale = 1f;
		upgrade.listYOffest = 0.01f;
		upgrade.inAppPrice = 0f;
		upgrade.displayName = "SUSPENSION";
		Database.SIAQODBI.StoreObject(upgrade);
		
		upgrade = new UpgradeInfo();
		upgrade.OID = id++;
	    upgrade.type = 4;
	    upgrade.index = 1;
		upgrade.displayName = string.Empty;
		upgrade.prefab = "suspension_1";
		upgrade.prefab_icon = "suspension_icon_1";
		upgrade.unlocked = false;
		upgrade.cost = 14400;
		upgrade.horsepower = 28;
		upgrade.listScale = 1f;
		upgrade.listYOffest = 0.01f;
		upgrade.inAppPrice = 0f;
		// The record is written with this name, which is the value in force when StoreObject is
		// called.
		upgrade.displayName = "SUSPENSION";
		Database.SIAQODBI.StoreObject(upgrade);
		
		upgrade = new UpgradeInfo();
		upgrade.OID = id++;
		upgrade.type = 4;
	    upgrade.index = 2;
		upgrade.prefab = "suspension_2";
		upgrade.prefab_icon = "suspension_icon_2";
		upgrade.unlocked = false;
		upgrade.cost = 22600;
		upgrade.horsepower = 44;
		upgrade.listScale = 1f;
		upgrade.listYOffest = 0.01f;
		upgrade.inAppPrice = 0f;
		upgrade.displayName = "SUSPENSION";
		Database.SIAQODBI.StoreObject(upgrade);
		
		upgrade = new UpgradeInfo();
		upgrade.OID = id++;
		upgrade.type = 4;
	    upgrade.index = 3;
		upgrade.prefab = "suspension_3";
		upgrade.prefab_icon = "suspension_icon_3";
		upgrade.unlocked = false;
		upgrade.cost = 35020;
		upgrade.horsepower = 68;
		upgrade.listScale = 1f;
		upgrade.listYOffest = 0.01f;
		upgrade.inAppPrice = 0.99f;
		upgrade.displayName = "SUSPENSION";
		Database.SIAQODBI.StoreObject(upgrade);
		
		upgrade = new UpgradeInfo();
		upgrade.OID = id++;
		upgrade.type = 4;
	    upgrade.index = 4;
		upgrade.prefab = "suspension_4";
		upgrade.prefab_icon = "suspension_icon_4";
		upgrade.unlocked = false;
		upgrade.cost = 35020;
		upgrade.horsepower = 90;
		upgrade.listScale = 1f;
		upgrade.listYOffest = 0.01f;
		upgrade.inAppPrice = 0.99f;
		upgrade.displayName = "SUSPENSION";
		Database.SIAQODBI.StoreObject(upgrade);
		
		// TRANSMISSION UPGRADES
		upgrade = new UpgradeInfo();
		// Transmission is stored last, with OIDs 21 to 25, but has type 3, the fourth row of each
		// truck's table. A lookup of upgrades must go by type and index, not by OID order.
		upgrade.OID = id++;
		upgrade.type = 3;
	    upgrade.index = 0;
		upgrade.prefab = "transmission_0";
		// The icon repeats the prefab name as a literal rather than reading upgrade.prefab.
		// Renaming the prefab therefore means editing both fields.
		upgrade.prefab_icon = "transmission_0";
		upgrade.unlocked = true;
		upgrade.cost = 0;
		upgrade.horsepower = 50;
		upgrade.listScale = 1f;
		upgrade.listYOffest = 0.01f;
		upgrade.inAppPrice = 0f;
		upgrade.displayName = "TRANSMISSION";
		Database.SIAQODBI.StoreObject(upgrade);
		
		upgrade = new UpgradeInfo();
		upgrade.OID = id++;
		upgrade.type = 3;
	    upgrade.index = 1;
		upgrade.prefab = "transmission_1";
		upgrade.prefab_icon = "transmission_1";
		upgrade.unlocked = false;
		upgrade.cost = 33500;
		upgrade.horsepower = 65;
		upgrade.listScale = 1f;
		upgrade.listYOffest = 0.02f;
		upgrade.inAppPrice = 0f;
		upgrade.displayName = "TRANSMISSION";
		Database.SIAQODBI.StoreObject(upgrade);
		
		upgrade = new UpgradeInfo();
		upgrade.OID = id++;
	    upgrade.type = 3;
	    upgrade.index = 2;
		upgrade.prefab = "transmission_2";
		upgrade.prefab_icon = "transmission_2";
		upgrade.unlocked = false;
		upgrade.cost = 64300;
		upgrade.horsepower = 125;
		upgrade.listScale = 1f;
		upgrade.listYOffest = 0.04f;
		upgrade.inAppPrice = 0f;
		upgrade.displayName = "TRANSMISSION";
		Database.SIAQODBI.StoreObject(upgrade);
		
		upgrade = new UpgradeInfo();
		upgrade.OID = id++;
		upgrade.type = 3;
	    upgrade.index = 3;
		upgrade.prefab = "transmission_3";
		upgrade.prefab_icon = "transmission_3";
		upgrade.unlocked = false;
		upgrade.cost = 87550;
		upgrade.horsepower = 170;
		upgrade.listScale = 1f;
		upgrade.listYOffest = 0.04f;
		upgrade.inAppPrice = 0.99f;
		upgrade.displayName = "TRANSMISSION";
		Database.SIAQODBI.StoreObject(upgrade);
		
		upgrade = new UpgradeInfo();
		upgrade.OID = id++;
	    upgrade.type = 3;
	    upgrade.index = 4;
		upgrade.prefab = "transmission_4";
		upgrade.prefab_icon = "transmission_4";
		upgrade.unlocked = false;
		upgrade.cost = 87550;
		// The largest step of any type: 170 to 250 horsepower at the same cost of 87550.
		upgrade.horsepower = 250;
		upgrade.listScale = 1f;
		upgrade.listYOffest = 0.04f;
		upgrade.inAppPrice = 0.99f;
		upgrade.displayName = "TRANSMISSION";
		Database.SIAQODBI.StoreObject(upgrade);

		// Championships and levels. Levels get OIDs 1 to 16 from levelId, and championships get 1
		// and 2 from championshipId. Each level stores its championship's OID, so a championship
		// must have its OID before its levels are built.
		ChampionshipInfo championship;
		// Reused for all 16 levels, each block assigning a new LevelInfo first.
		LevelInfo level;
		// Reused for both events of each level, two per level and 32 in all.
		EventInfo eventInfo;
		
		// Post-increment counter for level OIDs. Levels 1 to 8 belong to championship 1 and levels
		// 9 to 16 to championship 2, and the counter is not reset between championships.
		int levelId = 1;
		int championshipId = 1;
		
		// #### CHAMPIONSHIP 1 ####		
		// CHAMPIONSHIP 1
		championship = new ChampionshipInfo();
		// Gives OID 1 and leaves the counter at 2 for the second championship.
		championship.OID = championshipId++;
		championship.championshipName = "M X Tour West";
		championship.logo = "logo_monsterxtour";
		// Twelve entries, one per finishing place. Places 9 to 12 score 0.
		championship.points = new int[] {25, 18, 10, 7, 6, 5, 3, 1, 0, 0, 0, 0};
		// Twelve cash amounts by finishing place, from 100000 for first down to 100 for twelfth.
		championship.positionEarnings = new int[] {100000, 50000, 25000, 15000, 10000, 5000, 2500, 1500, 1000, 500, 250, 100};


		// Base of the derived freestyle score range used by the levels with OIDs 5 to 16. The
		// maximum is base plus delta times OID, and the minimum adds only percentToEarnF of that
		// delta term.
		float baseRewardF = 41250f;
		float deltaRewardF = 7250f;
		float percentToEarnF = 0.25f;
		
		// Per-place rewards for championship 1 levels. Each level multiplies every entry by its
		// own OID, so later levels pay proportionally more.
		int[] rewardsF = new int[]{5000, 2500, 2000, 1500, 1000, 500, 250, 100, 0, 0, 0, 0};
		// Half of each rewardsF entry, used instead of rewardsF by the championship 2 levels.
		int[] rewardsStunt = new int[]{2500, 1250, 1000, 750, 500, 250, 125, 50, 0, 0, 0, 0};

		// Stored after its points and earnings arrays are set and before its levels, whose
		// championship fields copy this OID.
		Database.SIAQODBI.StoreObject(championship);
		
		// CHAMPIONSHIP 1 - FREESTYLE 1
		level = new LevelInfo();
		// Takes OID 1 and leaves levelId at 2. This OID also drives the prefab name, the display
		// name, the leaderboard name and the earnings scale below.
		level.OID = levelId++;
		// Zero-pads the OID to two digits: OID 1 gives level_01 and OID 12 gives level_12. An OID
		// of 100 or more would give three digits, since PadLeft only adds and never cuts.
		level.prefab = "level_" + level.OID.ToString().PadLeft(2, '0');
		// String concatenation of the unpadded OID, giving Level 1 here.
		level.levelName = "Level " + level.OID;
		// Only the first level is written unlocked; all fifteen others are stored with false.
		level.unlocked = true;
		// Links the level to its championship by OID, which is why the championship's OID must
		// already be set.
		level.championship = championship.OID;
		level.allowedTime = 60;
		// Levels with OIDs 1 to 4 use literal score bounds. From OID 5 on they are computed from
		// baseRewardF and deltaRewardF.
		level.maxFreestyleScore = 150000;
		level.minFreestyleScore = 50000;
		// Three floats per level, varying per level. Every level sets exactly three.
		level.minSplit = new float[] {7.2f, 2.7f, 1.5f};
		level.damageOffset = 1;
		level.maxDragScore = 100;
		level.minDragScore = 0;
		// The flame decrease and multiplier values are the same for all 16 levels; only difficulty
		// and minSplit vary among these tuning fields.
		level.decrease_flame = 0.002f;
		level.multiplier_flame = 0.035f;
		level.difficulty = 0.7f;
		
		// Twelve earnings, each rewardsF entry times this level's OID. For OID 3 this gives 15000,
		// 7500, 6000, 4500, 3000, 1500, 750, 300 and then four zeros. For OID 1 it equals rewardsF
		// itself.
		level.positionEarnings = new int[] {rewardsF[0] * level.OID, rewardsF[1] * level.OID,
											rewardsF[2] * level.OID, rewardsF[3] * level.OID,
											rewardsF[4] * level.OID, rewardsF[5] * level.OID,
											rewardsF[6] * level.OID, rewardsF[7] * level.OID,
											rewardsF[8] * level.OID, rewardsF[9] * level.OID,
											rewardsF[10] * level.OID, rewardsF[11] * level.OID};
		
		// Same padding as the prefab, so OID 1 gives LEVEL01.
		level.leaderboard = "LEVEL" + level.OID.ToString().PadLeft(2, '0');
		level.overtime = 30;
				
		// The level is stored before its events, which carry its OID.
		Database.SIAQODBI.StoreObject(level);

		// Events
		eventInfo = new EventInfo(championship.OID, level.OID);
		eventInfo.type = EventInfoType.FREESTYLE;
		eventInfo.level = level.OID;
		eventInfo.championship = championship.OID;
		Database.SIAQODBI.StoreObject(eventInfo);
		
		eventInfo = new EventInfo(championship.OID, level.OID);
		// The second event of the same level. Only the type differs from the one above.
		eventInfo.type = EventInfoType.STUNT;
		eventInfo.level = level.OID;
		eventInfo.championship = championship.OID;
		Database.SIAQODBI.StoreObject(eventInfo);


		// CHAMPIONSHIP 1 - FREESTYLE 2
		level = new LevelInfo();		
		// OID 2. Note that the literal score range here (400000 to 500000) is higher than the
		// range of level 3.
		level.OID = levelId++;
		level.prefab = "level_" + level.OID.ToString().PadLeft(2, '0');
		level.levelName = "Level " + level.OID;
		// Locked at seed time, like every level after the first.
		level.unlocked = false;
		level.championship = championship.OID;
		level.allowedTime = 60;

		level.maxFreestyleScore = 500000;
		level.minFreestyleScore = 400000;
		level.minSplit = new float[] {6f, 4f, 3f};
		level.damageOffset = 1;
		level.maxDragScore = 100;
		level.minDragScore = 0;
		level.decrease_flame = 0.002f;
		level.multiplier_flame = 0.035f;
		level.difficulty = 0.63f;
		level.positionEarnings = new int[] {rewardsF[0] * level.OID, rewardsF[1] * level.OID,
											rewardsF[2] * level.OID, rewardsF[3] * level.OID,
											rewardsF[4] * level.OID, rewardsF[5] * level.OID,
											rewardsF[6] * level.OID, rewardsF[7] * level.OID,
											rewardsF[8] * level.OID, rewardsF[9] * level.OID,
											rewardsF[10] * level.OID, rewardsF[11] * level.OID};

		level.leaderboard = "LEVEL" + level.OID.ToString().PadLeft(2, '0');
		level.overtime = 30;
		
		Database.SIAQODBI.StoreObject(level);
		
		// Events
		eventInfo = new EventInfo(championship.OID, level.OID);
		eventInfo.type = EventInfoType.FREESTYLE;
		eventInfo.level = level.OID;
		eventInfo.championship = championship.OID;
		Database.SIAQODBI.StoreObject(eventInfo);
		
		eventInfo = new EventInfo(championship.OID, level.OID);
		eventInfo.type = EventInfoType.STUNT;
		eventInfo.level = level.OID;
		eventInfo.championship = championship.OID;
		Database.SIAQODBI.StoreObject(eventInfo);

		// CHAMPIONSHIP 1 - FREESTYLE 3
		level = new LevelInfo();		
		level.OID = levelId++;
		level.prefab = "level_" + level.OID.ToString().PadLeft(2, '0');
		level.levelName = "Level " + level.OID;
		level.unlocked = false;
		level.championship = championship.OID;
		level.allowedTime = 60;

		// Level 3's range of 150000 to 250000 sits below level 2's; literal levels are not in
		// rising order.
		level.maxFreestyleScore = 250000;
		level.minFreestyleScore = 150000;
		level.minSplit = new float[] {6f, 3f, 1f};
		level.damageOffset = 1;
		level.maxDragScore = 100;
		level.minDragScore = 0;
		level.decrease_flame = 0.002f;
		level.multiplier_flame = 0.035f;
		level.difficulty = 0.65f;

		level.positionEarnings = new int[] {rewardsF[0] * level.OID, rewardsF[1] * level.OID,
											rewardsF[2] * level.OID, rewardsF[3] * level.OID,
											rewardsF[4] * level.OID, rewardsF[5] * level.OID,
											rewardsF[6] * level.OID, rewardsF[7] * level.OID,
											rewardsF[8] * level.OID, rewardsF[9] * level.OID,
											rewardsF[10] * level.OID, rewardsF[11] * level.OID};
		
		level.leaderboard = "LEVEL" + level.OID.ToString().PadLeft(2, '0');
		level.overtime = 30;
		
		Database.SIAQODBI.StoreObject(level);
		
		// Events
		eventInfo = new EventInfo(championship.OID, level.OID);
		eventInfo.type = EventInfoType.FREESTYLE;
		eventInfo.level = level.OID;
		eventInfo.championship = championship.OID;
		Database.SIAQODBI.StoreObject(eventInfo);
		
		eventInfo = new EventInfo(championship.OID, level.OID);
		eventInfo.type = EventInfoType.STUNT;
		eventInfo.level = level.OID;
		eventInfo.championship = championship.OID;
		Database.SIAQODBI.StoreObject(eventInfo);

		// CHAMPIONSHIP 1 - FREESTYLE 4
		level = new LevelInfo();		
		level.OID = levelId++;
		level.prefab = "level_" + level.OID.ToString().PadLeft(2, '0');
		level.levelName = "Level " + level.OID;
		level.unlocked = false;
		level.championship = championship.OID;
		level.allowedTime = 60;

		// Level 4 has the highest literal range, 750000 to 1000000, far above the derived ranges
		// of later levels.
		level.maxFreestyleScore = 1000000;
		level.minFreestyleScore = 750000;
		
		level.minSplit = new float[] {6.5f, 4f, 2f};
		level.damageOffset = 1;
		level.maxDragScore = 100;
		level.minDragScore = 0;
		level.decrease_flame = 0.002f;
		level.multiplier_flame = 0.035f;
		level.difficulty = 0.7f;
		level.positionEarnings = new int[] {rewardsF[0] * level.OID, rewardsF[1] * level.OID,
											rewardsF[2] * level.OID, rewardsF[3] * level.OID,
											rewardsF[4] * level.OID, rewardsF[5] * level.OID,
											rewardsF[6] * level.OID, rewardsF[7] * level.OID,
											rewardsF[8] * level.OID, rewardsF[9] * level.OID,
											rewardsF[10] * level.OID, rewardsF[11] * level.OID};
		
		level.leaderboard = "LEVEL" + level.OID.ToString().PadLeft(2, '0');
		level.overtime = 30;
		
		Database.SIAQODBI.StoreObject(level);
		
		// Events
		eventInfo = new EventInfo(championship.OID, level.OID);
		eventInfo.type = EventInfoType.FREESTYLE;
		eventInfo.level = level.OID;
		eventInfo.championship = championship.OID;
		Database.SIAQODBI.StoreObject(eventInfo);
		
		eventInfo = new EventInfo(championship.OID, level.OID);
		eventInfo.type = EventInfoType.STUNT;
		eventInfo.level = level.OID;
		eventInfo.championship = championship.OID;
		Database.SIAQODBI.StoreObject(eventInfo);

		// CHAMPIONSHIP 1 - FREESTYLE 5
		level = new LevelInfo();		
		level.OID = levelId++;
		level.prefab = "level_" + level.OID.ToString().PadLeft(2, '0');
		level.levelName = "Level " + level.OID;
		level.unlocked = false;
		level.championship = championship.OID;
		level.allowedTime = 60;
		
		// The cast truncates. For OID 5: 41250 + 7250 × 5 = 77500.
		level.maxFreestyleScore = (int)(baseRewardF + deltaRewardF * level.OID);
		// Evaluated left to right as (7250 × OID) × 0.25 and then added to the base. For OID 5:
		// 41250 + 9062.5 = 50312.5, truncated to 50312. The base is not scaled, so the minimum
		// always stays at or above 41250.
		level.minFreestyleScore = (int)(baseRewardF + deltaRewardF * level.OID * (percentToEarnF));

		level.minSplit = new float[] {5f, 5f, 3.8f};
		level.damageOffset = 1;
		level.maxDragScore = 100;
		level.minDragScore = 0;
		level.decrease_flame = 0.002f;
		level.multiplier_flame = 0.035f;
		level.difficulty = 0.7f;		
		level.positionEarnings = new int[] {rewardsF[0] * level.OID, rewardsF[1] * level.OID,
											rewardsF[2] * level.OID, rewardsF[3] * level.OID,
											rewardsF[4] * level.OID, rewardsF[5] * level.OID,
											rewardsF[6] * level.OID, rewardsF[7] * level.OID,
											rewardsF[8] * level.OID, rewardsF[9] * level.OID,
											rewardsF[10] * level.OID, rewardsF[11] * level.OID};
		
		level.leaderboard = "LEVEL" + level.OID.ToString().PadLeft(2, '0');
		level.overtime = 30;
		
		Database.SIAQODBI.StoreObject(level);
		
		// Events
		eventInfo = new EventInfo(championship.OID, level.OID);
		eventInfo.type = EventInfoType.FREESTYLE;
		eventInfo.level = level.OID;
		eventInfo.championship = championship.OID;
		Database.SIAQODBI.StoreObject(eventInfo);
		
		eventInfo = new EventInfo(championship.OID, level.OID);
		eventInfo.type = EventInfoType.STUNT;
		eventInfo.level = level.OID;
		eventInfo.championship = championship.OID;
		Database.SIAQODBI.StoreObject(eventInfo);

		// CHAMPIONSHIP 1 - FREESTYLE 6
		level = new LevelInfo();		
		level.OID = levelId++;
		level.prefab = "level_" + level.OID.ToString().PadLeft(2, '0');
		level.levelName = "Level " + level.OID;
		level.unlocked = false;
		level.championship = championship.OID;
		level.allowedTime = 60;
		
		// For OID 6: max 41250 + 43500 = 84750, min 41250 + 10875 = 52125.
		level.maxFreestyleScore = (int)(baseRewardF + deltaRewardF * level.OID);
		level.minFreestyleScore = (int)(baseRewardF + deltaRewardF * level.OID * (percentToEarnF));
		
		level.minSplit = new float[] {5f, 5f, 4f};
		level.damageOffset = 1;
		level.maxDragScore = 100;
		level.minDragScore = 0;
		level.decrease_flame = 0.002f;
		level.multiplier_flame = 0.035f;
		level.difficulty = 0.9f;
		
		level.positionEarnings = new int[] {rewardsF[0] * level.OID, rewardsF[1] * level.OID,
											rewardsF[2] * level.OID, rewardsF[3] * level.OID,
											rewardsF[4] * level.OID, rewardsF[5] * level.OID,
											rewardsF[6] * level.OID, rewardsF[7] * level.OID,
											rewardsF[8] * level.OID, rewardsF[9] * level.OID,
											rewardsF[10] * level.OID, rewardsF[11] * level.OID};
		
		level.leaderboard = "LEVEL" + level.OID.ToString().PadLeft(2, '0');
		level.overtime = 30;

		Database.SIAQODBI.StoreObject(level);
		
		// Events
		eventInfo = new EventInfo(championship.OID, level.OID);
		eventInfo.type = EventInfoType.FREESTYLE;
		eventInfo.level = level.OID;
		eventInfo.championship = championship.OID;
		Database.SIAQODBI.StoreObject(eventInfo);
		
		eventInfo = new EventInfo(championship.OID, level.OID);
		eventInfo.type = EventInfoType.STUNT;
		eventInfo.level = level.OID;
		eventInfo.championship = championship.OID;
		Database.SIAQODBI.StoreObject(eventInfo);

		// CHAMPIONSHIP 1 - FREESTYLE 7
		level = new LevelInfo();		
		level.OID = levelId++;
		level.prefab = "level_" + level.OID.ToString().PadLeft(2, '0');
		level.levelName = "Level " + level.OID;
		level.unlocked = false;
		level.championship = championship.OID;
		level.allowedTime = 60;
		
		level.maxFreestyleScore = (int)(baseRewardF + deltaRewardF * level.OID);
		level.minFreestyleScore = (int)(baseRewardF + deltaRewardF * level.OID * (percentToEarnF));
		
		level.minSplit = new float[] {7f, 7f, 4f};
		level.damageOffset = 1;
		level.maxDragScore = 100;
		level.minDragScore = 0;
		level.decrease_flame = 0.002f;
		level.multiplier_flame = 0.035f;
		level.difficulty = 0.9f;
		
		level.positionEarnings = new int[] {rewardsF[0] * level.OID, rewardsF[1] * level.OID,
											rewardsF[2] * level.OID, rewardsF[3] * level.OID,
											rewardsF[4] * level.OID, rewardsF[5] * level.OID,
											rewardsF[6] * level.OID, rewardsF[7] * level.OID,
											rewardsF[8] * level.OID, rewardsF[9] * level.OID,
											rewardsF[10] * level.OID, rewardsF[11] * level.OID};
		
		level.leaderboard = "LEVEL" + level.OID.ToString().PadLeft(2, '0');
		level.overtime = 30;

		Database.SIAQODBI.StoreObject(level);
		
		// Events
		eventInfo = new EventInfo(championship.OID, level.OID);
		eventInfo.type = EventInfoType.FREESTYLE;
		eventInfo.level = level.OID;
		eventInfo.championship = championship.OID;
		Database.SIAQODBI.StoreObject(eventInfo);
		
		eventInfo = new EventInfo(championship.OID, level.OID);
		eventInfo.type = EventInfoType.STUNT;
		eventInfo.level = level.OID;
		eventInfo.championship = championship.OID;
		Database.SIAQODBI.StoreObject(eventInfo);

		// CHAMPIONSHIP 1 - FREESTYLE 8
		level = new LevelInfo();		
		level.OID = levelId++;
		level.prefab = "level_" + level.OID.ToString().PadLeft(2, '0');
		level.levelName = "Level " + level.OID;
		level.unlocked = false;
		level.championship = championship.OID;
		level.allowedTime = 60;
		
		// For OID 8: max 41250 + 58000 = 99250, min 41250 + 14500 = 55750.
		level.maxFreestyleScore = (int)(baseRewardF + deltaRewardF * level.OID);
		level.minFreestyleScore = (int)(baseRewardF + deltaRewardF * level.OID * (percentToEarnF));
		
		level.minSplit = new float[] {9f, 4f, 4f};
		level.damageOffset = 1;
		level.maxDragScore = 100;
		level.minDragScore = 0;
		level.decrease_flame = 0.002f;
		level.multiplier_flame = 0.035f;
		level.difficulty = 0.7f;
		
		level.positionEarnings = new int[] {rewardsF[0] * level.OID, rewardsF[1] * level.OID,
											rewardsF[2] * level.OID, rewardsF[3] * level.OID,
											rewardsF[4] * level.OID, rewardsF[5] * level.OID,
											rewardsF[6] * level.OID, rewardsF[7] * level.OID,
											rewardsF[8] * level.OID, rewardsF[9] * level.OID,
											rewardsF[10] * level.OID, rewardsF[11] * level.OID};
		
		level.leaderboard = "LEVEL" + level.OID.ToString().PadLeft(2, '0');
		level.overtime = 30;

		Database.SIAQODBI.StoreObject(level);
		
		// Events
		eventInfo = new EventInfo(championship.OID, level.OID);
		eventInfo.type = EventInfoType.FREESTYLE;
		eventInfo.level = level.OID;
		eventInfo.championship = championship.OID;
		Database.SIAQODBI.StoreObject(eventInfo);
		
		eventInfo = new EventInfo(championship.OID, level.OID);
		eventInfo.type = EventInfoType.STUNT;
		eventInfo.level = level.OID;
		eventInfo.championship = championship.OID;
		Database.SIAQODBI.StoreObject(eventInfo);

		// #### CHAMPIONSHIP 2 ####
		
		// CHAMPIONSHIP 2
		championship = new ChampionshipInfo();
		// Gives OID 2. The level blocks below copy this value, so they link to the second
		// championship.
		championship.OID = championshipId++;
		// The same name, logo, points and earnings tables as championship 1. The two records
		// differ only in OID.
		championship.championshipName = "M X Tour West";
		championship.logo = "logo_monsterxtour";
		championship.points = new int[] {25, 18, 10, 7, 6, 5, 3, 1, 0, 0, 0, 0};
		championship.positionEarnings = new int[] {100000, 50000, 25000, 15000, 10000, 5000, 2500, 1500, 1000, 500, 250, 100};
		
		Database.SIAQODBI.StoreObject(championship);
		
		// CHAMPIONSHIP 2 - FREESTYLE 1
		level = new LevelInfo();
		// levelId carries on from the first championship, so this level takes OID 9, pads to
		// level_09 and LEVEL09, and is named Level 9.
		level.OID = levelId++;
		level.prefab = "level_" + level.OID.ToString().PadLeft(2, '0');
		level.levelName = "Level " + level.OID;
		level.unlocked = false;
		level.championship = championship.OID;
		level.allowedTime = 60;
		
		// For OID 9: max 41250 + 65250 = 106500, min 41250 + 16312.5 = 57562.5, truncated to
		// 57562.
		level.maxFreestyleScore = (int)(baseRewardF + deltaRewardF * level.OID);
		level.minFreestyleScore = (int)(baseRewardF + deltaRewardF * level.OID * (percentToEarnF));
		
		level.minSplit = new float[] {8f, 2.5f, 3.5f};
		level.damageOffset = 1;
		level.maxDragScore = 100;
		level.minDragScore = 0;
		level.decrease_flame = 0.002f;
		level.multiplier_flame = 0.035f;
		level.difficulty = 0.75f;
		
		// Championship 2 levels use rewardsStunt times OID. For OID 9, first place pays 2500 × 9 =
		// 22500, and places 9 to 12 still pay 0.
		level.positionEarnings = new int[] {rewardsStunt[0] * level.OID, rewardsStunt[1] * level.OID,
											rewardsStunt[2] * level.OID, rewardsStunt[3] * level.OID,
											rewardsStunt[4] * level.OID, rewardsStunt[5] * level.OID,
											rewardsStunt[6] * level.OID, rewardsStunt[7] * level.OID,
											rewardsStunt[8] * level.OID, rewardsStunt[9] * level.OID,
											rewardsStunt[10] * level.OID, rewardsStunt[11] * level.OID};
		
		level.leaderboard = "LEVEL" + level.OID.ToString().PadLeft(2, '0');
		level.overtime = 30;
		
		Database.SIAQODBI.StoreObject(level);
		
		// Events
		eventInfo = new EventInfo(championship.OID, level.OID);
		eventInfo.type = EventInfoType.FREESTYLE;
		eventInfo.level = level.OID;
		eventInfo.championship = championship.OID;
		Database.SIAQODBI.StoreObject(eventInfo);
		
		eventInfo = new EventInfo(championship.OID, level.OID);
		eventInfo.type = EventInfoType.STUNT;
		eventInfo.level = level.OID;
		eventInfo.championship = championship.OID;
		Database.SIAQODBI.StoreObject(eventInfo);
		
		// CHAMPIONSHIP 2 - FREESTYLE 2
		level = new LevelInfo();		
		level.OID = levelId++;
		level.prefab = "level_" + level.OID.ToString().PadLeft(2, '0');
		level.levelName = "Level " + level.OID;
		level.unlocked = false;
		level.championship = championship.OID;
		level.allowedTime = 60;
		
		level.maxFreestyleScore = (int)(baseRewardF + deltaRewardF * level.OID);
		level.minFreestyleScore = (int)(baseRewardF + deltaRewardF * level.OID * (percentToEarnF));
		
		level.minSplit = new float[] {7f, 10f, 6.5f};
		level.damageOffset = 1;
		level.maxDragScore = 100;
		level.minDragScore = 0;
		level.decrease_flame = 0.002f;
		level.multiplier_flame = 0.035f;
		level.difficulty = 0.8f;
		
		level.positionEarnings = new int[] {rewardsStunt[0] * level.OID, rewardsStunt[1] * level.OID,
											rewardsStunt[2] * level.OID, rewardsStunt[3] * level.OID,
											rewardsStunt[4] * level.OID, rewardsStunt[5] * level.OID,
											rewardsStunt[6] * level.OID, rewardsStunt[7] * level.OID,
											rewardsStunt[8] * level.OID, rewardsStunt[9] * level.OID,
											rewardsStunt[10] * level.OID, rewardsStunt[11] * level.OID};
		
		level.leaderboard = "LEVEL" + level.OID.ToString().PadLeft(2, '0');
		level.overtime = 30;
		
		Database.SIAQODBI.StoreObject(level);
		
		// Events
		eventInfo = new EventInfo(championship.OID, level.OID);
		eventInfo.type = EventInfoType.FREESTYLE;
		eventInfo.level = level.OID;
		eventInfo.championship = championship.OID;
		Database.SIAQODBI.StoreObject(eventInfo);
		
		eventInfo = new EventInfo(championship.OID, level.OID);
		eventInfo.type = EventInfoType.STUNT;
		eventInfo.level = level.OID;
		eventInfo.championship = championship.OID;
		Database.SIAQODBI.StoreObject(eventInfo);
		
		// CHAMPIONSHIP 2 - FREESTYLE 3
		level = new LevelInfo();		
		level.OID = levelId++;
		level.prefab = "level_" + level.OID.ToString().PadLeft(2, '0');
		level.levelName = "Level " + level.OID;
		level.unlocked = false;
		level.championship = championship.OID;
		level.allowedTime = 60;
		
		level.maxFreestyleScore = (int)(baseRewardF + deltaRewardF * level.OID);
		level.minFreestyleScore = (int)(baseRewardF + deltaRewardF * level.OID * (percentToEarnF));
		
		level.minSplit = new float[] {7f, 6f, 6f};
		level.damageOffset = 1;
		level.maxDragScore = 100;
		level.minDragScore = 0;
		level.decrease_flame = 0.002f;
		level.multiplier_flame = 0.035f;
		level.difficulty = 0.9f;
		
		level.positionEarnings = new int[] {rewardsStunt[0] * level.OID, rewardsStunt[1] * level.OID,
											rewardsStunt[2] * level.OID, rewardsStunt[3] * level.OID,
											rewardsStunt[4] * level.OID, rewardsStunt[5] * level.OID,
											rewardsStunt[6] * level.OID, rewardsStunt[7] * level.OID,
											rewardsStunt[8] * level.OID, rewardsStunt[9] * level.OID,
											rewardsStunt[10] * level.OID, rewardsStunt[11] * level.OID};
		
		level.leaderboard = "LEVEL" + level.OID.ToString().PadLeft(2, '0');
		level.overtime = 30;
		
		Database.SIAQODBI.StoreObject(level);
		
		// Events
		eventInfo = new EventInfo(championship.OID, level.OID);
		eventInfo.type = EventInfoType.FREESTYLE;
		eventInfo.level = level.OID;
		eventInfo.championship = championship.OID;
		Database.SIAQODBI.StoreObject(eventInfo);
		
		eventInfo = new EventInfo(championship.OID, level.OID);
		eventInfo.type = EventInfoType.STUNT;
		eventInfo.level = level.OID;
		eventInfo.championship = championship.OID;
		Database.SIAQODBI.StoreObject(eventInfo);
		
		// CHAMPIONSHIP 2 - FREESTYLE 4
		level = new LevelInfo();		
		level.OID = levelId++;
		level.prefab = "level_" + level.OID.ToString().PadLeft(2, '0');
		level.levelName = "Level " + level.OID;
		level.unlocked = false;
		level.championship = championship.OID;
		level.allowedTime = 60;
		
		level.maxFreestyleScore = (int)(baseRewardF + deltaRewardF * level.OID);
		level.minFreestyleScore = (int)(baseRewardF + deltaRewardF * level.OID * (percentToEarnF));
		
		// All three split values are equal here, 3.1f each.
		level.minSplit = new float[] {3.1f, 3.1f, 3.1f};
		level.damageOffset = 1;
		level.maxDragScore = 100;
		level.minDragScore = 0;
		level.decrease_flame = 0.002f;
		level.multiplier_flame = 0.035f;
		level.difficulty = 0.9f;
		
		level.positionEarnings = new int[] {rewardsStunt[0] * level.OID, rewardsStunt[1] * level.OID,
											rewardsStunt[2] * level.OID, rewardsStunt[3] * level.OID,
											rewardsStunt[4] * level.OID, rewardsStunt[5] * level.OID,
											rewardsStunt[6] * level.OID, rewardsStunt[7] * level.OID,
											rewardsStunt[8] * level.OID, rewardsStunt[9] * level.OID,
											rewardsStunt[10] * level.OID, rewardsStunt[11] * level.OID};
		
		level.leaderboard = "LEVEL" + level.OID.ToString().PadLeft(2, '0');
		level.overtime = 30;
		
		Database.SIAQODBI.StoreObject(level);
		
		// Events
		eventInfo = new EventInfo(championship.OID, level.OID);
		eventInfo.type = EventInfoType.FREESTYLE;
		eventInfo.level = level.OID;
		eventInfo.championship = championship.OID;
		Database.SIAQODBI.StoreObject(eventInfo);
		
		eventInfo = new EventInfo(championship.OID, level.OID);
		eventInfo.type = EventInfoType.STUNT;
		eventInfo.level = level.OID;
		eventInfo.championship = championship.OID;
		Database.SIAQODBI.StoreObject(eventInfo);
		
		// CHAMPIONSHIP 2 - FREESTYLE 5
		level = new LevelInfo();		
		level.OID = levelId++;
		level.prefab = "level_" + level.OID.ToString().PadLeft(2, '0');
		level.levelName = "Level " + level.OID;
		level.unlocked = false;
		level.championship = championship.OID;
		level.allowedTime = 60;
		
		level.maxFreestyleScore = (int)(baseRewardF + deltaRewardF * level.OID);
		level.minFreestyleScore = (int)(baseRewardF + deltaRewardF * level.OID * (percentToEarnF));
		
		level.minSplit = new float[] {14f, 4f, 4f};
		level.damageOffset = 1;
		level.maxDragScore = 100;
		level.minDragScore = 0;
		level.decrease_flame = 0.002f;
		level.multiplier_flame = 0.035f;
		// Difficulty reaches 1f from here through the last level; earlier levels range from 0.63f
		// to 0.9f.
		level.difficulty = 1f;
		
		level.positionEarnings = new int[] {rewardsStunt[0] * level.OID, rewardsStunt[1] * level.OID,
											rewardsStunt[2] * level.OID, rewardsStunt[3] * level.OID,
											rewardsStunt[4] * level.OID, rewardsStunt[5] * level.OID,
											rewardsStunt[6] * level.OID, rewardsStunt[7] * level.OID,
											rewardsStunt[8] * level.OID, rewardsStunt[9] * level.OID,
											rewardsStunt[10] * level.OID, rewardsStunt[11] * level.OID};
		
		level.leaderboard = "LEVEL" + level.OID.ToString().PadLeft(2, '0');
		level.overtime = 30;
		
		Database.SIAQODBI.StoreObject(level);
		
		// Events
		eventInfo = new EventInfo(championship.OID, level.OID);
		eventInfo.type = EventInfoType.FREESTYLE;
		eventInfo.level = level.OID;
		eventInfo.championship = championship.OID;
		Database.SIAQODBI.StoreObject(eventInfo);
		
		eventInfo = new EventInfo(championship.OID, level.OID);
		eventInfo.type = EventInfoType.STUNT;
		eventInfo.level = level.OID;
		eventInfo.championship = championship.OID;
		Database.SIAQODBI.StoreObject(eventInfo);
		
		// CHAMPIONSHIP 2 - FREESTYLE 6
		level = new LevelInfo();		
		level.OID = levelId++;
		level.prefab = "level_" + level.OID.ToString().PadLeft(2, '0');
		level.levelName = "Level " + level.OID;
		level.unlocked = false;
		level.championship = championship.OID;
		level.allowedTime = 60;
		
		level.maxFreestyleScore = (int)(baseRewardF + deltaRewardF * level.OID);
		level.minFreestyleScore = (int)(baseRewardF + deltaRewardF * level.OID * (percentToEarnF));
		
		level.minSplit = new float[] {11f, 8f, 7f};
		level.damageOffset = 1;
		level.maxDragScore = 100;
		level.minDragScore = 0;
		level.decrease_flame = 0.002f;
		level.multiplier_flame = 0.035f;
		level.difficulty = 1f;
		
		level.positionEarnings = new int[] {rewardsStunt[0] * level.OID, rewardsStunt[1] * level.OID,
											rewardsStunt[2] * level.OID, rewardsStunt[3] * level.OID,
											rewardsStunt[4] * level.OID, rewardsStunt[5] * level.OID,
											rewardsStunt[6] * level.OID, rewardsStunt[7] * level.OID,
											rewardsStunt[8] * level.OID, rewardsStunt[9] * level.OID,
											rewardsStunt[10] * level.OID, rewardsStunt[11] * level.OID};
		
		level.leaderboard = "LEVEL" + level.OID.ToString().PadLeft(2, '0');
		level.overtime = 30;
		
		Database.SIAQODBI.StoreObject(level);
		
		// Events
		eventInfo = new EventInfo(championship.OID, level.OID);
		eventInfo.type = EventInfoType.FREESTYLE;
		eventInfo.level = level.OID;
		eventInfo.championship = championship.OID;
		Database.SIAQODBI.StoreObject(eventInfo);
		
		eventInfo = new EventInfo(championship.OID, level.OID);
		eventInfo.type = EventInfoType.STUNT;
		eventInfo.level = level.OID;
		eventInfo.championship = championship.OID;
		Database.SIAQODBI.StoreObject(eventInfo);
		
		// CHAMPIONSHIP 2 - FREESTYLE 7
		level = new LevelInfo();		
		level.OID = levelId++;
		level.prefab = "level_" + level.OID.ToString().PadLeft(2, '0');
		level.levelName = "Level " + level.OID;
		level.unlocked = false;
		level.championship = championship.OID;
		level.allowedTime = 60;
		
		level.maxFreestyleScore = (int)(baseRewardF + deltaRewardF * level.OID);
		level.minFreestyleScore = (int)(baseRewardF + deltaRewardF * level.OID * (percentToEarnF));
		
		level.minSplit = new float[] {9f, 9f, 5f};
		level.damageOffset = 1;
		level.maxDragScore = 100;
		level.minDragScore = 0;
		level.decrease_flame = 0.002f;
		level.multiplier_flame = 0.035f;
		level.difficulty = 1f;
		
		level.positionEarnings = new int[] {rewardsStunt[0] * level.OID, rewardsStunt[1] * level.OID,
											rewardsStunt[2] * level.OID, rewardsStunt[3] * level.OID,
											rewardsStunt[4] * level.OID, rewardsStunt[5] * level.OID,
											rewardsStunt[6] * level.OID, rewardsStunt[7] * level.OID,
											rewardsStunt[8] * level.OID, rewardsStunt[9] * level.OID,
											rewardsStunt[10] * level.OID, rewardsStunt[11] * level.OID};
		
		level.leaderboard = "LEVEL" + level.OID.ToString().PadLeft(2, '0');
		level.overtime = 30;
		
		Database.SIAQODBI.StoreObject(level);
		
		// Events
		eventInfo = new EventInfo(championship.OID, level.OID);
		eventInfo.type = EventInfoType.FREESTYLE;
		eventInfo.level = level.OID;
		eventInfo.championship = championship.OID;
		Database.SIAQODBI.StoreObject(eventInfo);
		
		eventInfo = new EventInfo(championship.OID, level.OID);
		eventInfo.type = EventInfoType.STUNT;
		eventInfo.level = level.OID;
		eventInfo.championship = championship.OID;
		Database.SIAQODBI.StoreObject(eventInfo);
		
		// CHAMPIONSHIP 2 - FREESTYLE 8
		level = new LevelInfo();		
		level.OID = levelId++;
		level.prefab = "level_" + level.OID.ToString().PadLeft(2, '0');
		level.levelName = "Level " + level.OID;
		level.unlocked = false;
		level.championship = championship.OID;
		level.allowedTime = 60;
		
		// For OID 16, the last level: max 41250 + 116000 = 157250, min 41250 + 29000 = 70250.
		level.maxFreestyleScore = (int)(baseRewardF + deltaRewardF * level.OID);
		level.minFreestyleScore = (int)(baseRewardF + deltaRewardF * level.OID * (percentToEarnF));
		
		level.minSplit = new float[] {10f, 4.5f, 4.5f};
		level.damageOffset = 1;
		level.maxDragScore = 100;
		level.minDragScore = 0;
		level.decrease_flame = 0.002f;
		level.multiplier_flame = 0.035f;
		level.difficulty = 1f;
		
		// For OID 16 the first-place earning is 2500 × 16 = 40000.
		level.positionEarnings = new int[] {rewardsStunt[0] * level.OID, rewardsStunt[1] * level.OID,
											rewardsStunt[2] * level.OID, rewardsStunt[3] * level.OID,
											rewardsStunt[4] * level.OID, rewardsStunt[5] * level.OID,
											rewardsStunt[6] * level.OID, rewardsStunt[7] * level.OID,
											rewardsStunt[8] * level.OID, rewardsStunt[9] * level.OID,
											rewardsStunt[10] * level.OID, rewardsStunt[11] * level.OID};
		
		level.leaderboard = "LEVEL" + level.OID.ToString().PadLeft(2, '0');
		level.overtime = 30;
		
		Database.SIAQODBI.StoreObject(level);
		
		// Events
		eventInfo = new EventInfo(championship.OID, level.OID);
		eventInfo.type = EventInfoType.FREESTYLE;
		eventInfo.level = level.OID;
		eventInfo.championship = championship.OID;
		Database.SIAQODBI.StoreObject(eventInfo);
		
		eventInfo = new EventInfo(championship.OID, level.OID);
		eventInfo.type = EventInfoType.STUNT;
		eventInfo.level = level.OID;
		eventInfo.championship = championship.OID;
		Database.SIAQODBI.StoreObject(eventInfo);

		
	    // One flush after all 108 records have been handed to StoreObject, rather than one per
	    // record.
	    Database.SIAQODBI.Flush();	   

        // Recorded only after the flush, so the init event follows the stored catalogue rather
        // than coming before it.
        Database.SetSystemEvent(GameEntities.SystemEvent.SYSTEM_EVENT_DATABASE_INIT, "DATABASE_INIT");

        // Logs the local time of the save, with DateTime.Now formatted by the current culture.
        Debug.Log ("Saved Database Assets " + DateTime.Now);
	}
	
	/// <summary>
	/// Maps a level number onto a reward fraction that rises in a straight line. Level 0 gives 0.3,
	/// level 16 gives 1, and each level adds 0.7/16 = 0.04375. Nothing clamps the input, so a level
	/// above 16 gives more than 1 and a negative level gives less than 0.3.
	/// </summary>
	public float RewardPercentage(int level)
	{
		// The cast makes this float division. Without it, level / 16 in integers would be 0 for
		// every level below 16. For level 8 this gives 0.5.
		float perc = (float)level/16f;
		float ranges = 0.7f;
		// Scales the remaining share by ranges and subtracts it. For level 8: 1 − 0.7 × (1 − 0.5)
		// = 0.65. For level 4: 1 − 0.7 × 0.75 = 0.475.
		return (1f - ranges * (1f - perc));
	}
}
