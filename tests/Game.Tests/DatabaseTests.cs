/*
 * Tests the Database layer against stores on disk. SIAQODBI holds the catalogue of trucks,
 * upgrades, levels and championships that DatabaseAssets.Apply fills, and SIAQODB holds the
 * profile and player rows. Setup opens the database, applies the catalogue and then creates the
 * profile. Reopen closes the database, resets the Siaqodb cache and opens it again, so a value
 * read afterwards has come back through a fresh open. Logged redirects Console output to check
 * which achievements were reported. Tests set GameModeMachine.time before writes whose stored
 * created value they later read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GameEntities;
using InternalEntities;
using UnityEngine;
using Xunit;
using P = Database.SystemPropertyEnum;

public class DatabaseTests : GameTest
{
	/// <summary>
	/// The catalogue goes in before the profile: the profile's seeded rows (attached parts,
	/// unlocks, drag results) are later checked against catalogue OIDs.
	/// </summary>
	static void Setup()
	{
		Database.Open();
		DatabaseAssets.Apply();
		Database.CreateProfile("Player");
	}

	static void Reopen()
	{
		Database.Close();
		// The cache is reset between Close and Open so the next Open cannot hand back objects kept
		// from the previous session.
		Sqo.Siaqodb.ResetCache();
		Database.Open();
	}

	/// <summary>
	/// What Debug.Log printed while the action ran.
	/// </summary>
	static string Logged(Action action)
	{
		TextWriter old = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try
		{
			action();
		}
		finally
		{
			// Console.Out is restored in finally so that a throwing action does not leave output
			// redirected for later tests.
			Console.SetOut(old);
		}
		return log.ToString();
	}

	[Fact]
	public void CatalogueIsStoredOnDiskAndApplyAgainKeepsItsOids()
	{
		Database.Open();
		DatabaseAssets.Apply();
		int[] truckOids = Database.SIAQODBI.Cast<TruckInfo>().Select(t => t.OID).ToArray();
		// A second Apply must neither add rows nor renumber them: after reopening there are still
		// 33 trucks and the same OIDs, 1 to 33.
		DatabaseAssets.Apply();
		Reopen();

		Assert.Equal(33, Database.SIAQODBI.Count<TruckInfo>());
		Assert.Equal(25, Database.SIAQODBI.Count<UpgradeInfo>());
		Assert.Equal(16, Database.SIAQODBI.Count<LevelInfo>());
		Assert.Equal(2, Database.SIAQODBI.Count<ChampionshipInfo>());
		Assert.Equal(truckOids, Database.SIAQODBI.Cast<TruckInfo>().Select(t => t.OID).ToArray());
		Assert.Equal(Enumerable.Range(1, 33), truckOids);
		TruckInfo first = Database.SIAQODBI.Cast<TruckInfo>().First();
		Assert.Equal("FIRESTONE 2010", first.displayName);
		Assert.Equal("transmission_2", first.upgradePrefab[3][2]);
		Assert.True(Database.ExistSystemEvent("DATABASE_INIT"));

		DatabaseAssets assets = new GameObject("assets").AddComponent<DatabaseAssets>();
		// The three expected values, 1 at 16, 0.65 at 8 and 0.3 at 0, all lie on 0.3 + 0.7 × n /
		// 16; at 8 that gives 0.3 + 0.35.
		Assert.Equal(1f, assets.RewardPercentage(16), 4);
		Assert.Equal(0.65f, assets.RewardPercentage(8), 4);
		Assert.Equal(0.3f, assets.RewardPercentage(0), 4);
	}

	[Fact]
	public void CatalogueQueriesFindTrucksLevelsEventsUpgradesAndChampionships()
	{
		Database.Open();
		DatabaseAssets.Apply();

		TruckInfo[] trucks;
		Assert.True(Database.Trucks(out trucks));
		Assert.Equal(33, trucks.Length);
		Assert.Equal(33, trucks.Select(t => t.index).Distinct().Count());
		// Trucks keeps duplicates and orders by OID ({27, 2, 2} gives 2, 2, 27), while Levels and
		// Upgrades below drop them ({3, 3, 1} gives 1, 3).
		Database.Trucks(new int[] { 27, 2, 2 }, out trucks);
		Assert.Equal(new[] { 2, 2, 27 }, trucks.Select(t => t.OID));
		ChampionshipEntrant[] entrants = { new ChampionshipEntrant { truck = 3 }, new ChampionshipEntrant { truck = 1 } };
		Database.Trucks(entrants, out trucks);
		Assert.Equal(new[] { 1, 3 }, trucks.Select(t => t.OID));

		TruckInfo player, byName, byKey;
		Assert.True(Database.Truck(4, out player));
		Assert.True(Database.Truck(player.displayName, out byName));
		Assert.Equal(4, byName.OID);
		Assert.True(Database.TruckIdent(28, out byKey));
		Assert.Equal("BIGFOOT #1", byKey.displayName);
		Assert.True(byKey.isInApp);
		HashSet<int> drawn = new HashSet<int>();
		for (int run = 0; run < 100; run++)
		{
			// Each draw returns seven trucks: six distinct ones that are not the player's, then
			// the player's truck last. Over 100 runs every one of the other 32 trucks must turn
			// up.
			Assert.True(Database.Trucks(6, true, player, out trucks));
			drawn.UnionWith(trucks.Take(6).Select(t => t.OID));
			Assert.Equal(7, trucks.Length);
			Assert.Equal(6, trucks.Take(6).Select(t => t.OID).Distinct().Count());
			Assert.DoesNotContain(trucks.Take(6), t => t.OID == player.OID);
			Assert.Equal(player.OID, trucks[6].OID);
		}
		Assert.Equal(32, drawn.Count);

		LevelInfo[] levels;
		LevelInfo level;
		Database.Levels(out levels);
		Assert.Equal(16, levels.Length);
		Database.Levels(new int[] { 3, 3, 1 }, out levels);
		Assert.Equal(new[] { 1, 3 }, levels.Select(l => l.OID));
		Assert.True(Database.Level(12, out level));
		Assert.Equal("level_12", level.prefab);
		// There are 16 levels, so OID 17 is not found.
		Assert.False(Database.Level(17, out level));

		EventInfo[] events;
		EventInfo evt;
		Database.Events(2, out events);
		Assert.Equal(16, events.Length);
		Assert.All(events, e => Assert.Equal(2, e.championship));
		// Events(2, 1) picks the same event as index 1 of the Events(2) list.
		Database.Events(2, 1, out evt);
		Assert.Equal(events[1].OID, evt.OID);

		UpgradeInfo[] upgrades;
		UpgradeInfo upgrade;
		Database.Upgrades(out upgrades);
		Assert.Equal(25, upgrades.Length);
		Database.Upgrades(new int[] { 21, 1, 1 }, out upgrades);
		Assert.Equal(new[] { 1, 21 }, upgrades.Select(u => u.OID));
		Database.Upgrades(new int[] { 1, 6, 7 }, UpgradeType.Gun, out upgrades);
		Assert.Equal(new[] { 6, 7 }, upgrades.Select(u => u.OID));
		// One upgrade of each type 0 to 4 at index 4. The attached lists below are in type order,
		// so OIDs 1–5 are type 0, 6–10 type 1, 11–15 type 2, 21–25 type 3 (Pulverizer) and 16–20
		// type 4 (Boost). For example, Miner index 3 is OID 14 and type 1 index 4 is OID 10.
		Database.Upgrades(4, out upgrades);
		Assert.Equal(new[] { 0, 1, 2, 3, 4 }, upgrades.Select(u => u.type));
		Assert.All(upgrades, u => Assert.Equal(4, u.index));
		Database.Upgrades(UpgradeType.Pulverizer, out upgrades);
		Assert.Equal(new[] { 21, 22, 23, 24, 25 }, upgrades.Select(u => u.OID));
		Assert.True(Database.Upgrade(16, out upgrade));
		Assert.Equal(4, upgrade.type);
		Assert.True(Database.Upgrade(UpgradeType.Miner, 3, out upgrade));
		Assert.Equal(14, upgrade.OID);
		Assert.True(Database.Upgrade(1, 4, out upgrade));
		Assert.Equal(10, upgrade.OID);

		ChampionshipInfo championship;
		Assert.True(Database.Championship(1, out championship));
		Assert.Equal("M X Tour West", championship.championshipName);

		Store.InitaliseStore(Store.StoreType.UNITYEDITOR);
		Assert.True(Database.TrucksInAppOnly(out trucks));
		Assert.Equal(33, trucks.Length);
		Assert.Equal("$0.99", trucks.First(t => t.OID == 26).inappPrice);
	}

	[Fact]
	public void CreateProfileSeedsThePlayerDataAndReopenFindsIt()
	{
		// Saves go under the test's data folder so the JSON file checked below has a known path.
		Application.persistentDataPath = Path.Combine(data, "save");
		Setup();
		Reopen();
		Assert.True(File.Exists(Path.Combine(data, "save", "Database", "External", "GameEntities.Profile.json")));

		Profile profile = Database.Profile;
		Assert.Equal("Player", profile.name);
		Assert.Equal(150000, profile.cash);
		Assert.Equal(1, profile.truck);
		Assert.Equal(1, profile.level);
		Assert.Equal(18, Database.SIAQODB.Count<SystemProperty>());
		SystemProperty p;
		Database.GetSystemProperty(P.MusicVolume, out p);
		Assert.Equal(0.5f, p.valFloat);
		Database.GetSystemProperty(P.SoundVolume, out p);
		Assert.Equal(1f, p.valFloat);
		Database.GetSystemProperty(P.SteeringSensitivty, out p);
		Assert.Equal(0.5f, p.valFloat);
		Database.GetSystemProperty(P.VibrationEnabled, out p);
		Assert.True(p.valBool);

		Assert.Equal(16, Database.SIAQODB.Count<DragResult>());
		DragResult seeded;
		Assert.True(Database.GetDragScore(1, out seeded));
		Assert.Equal(new float[] { 14, 5, 3 }, seeded.splits);
		Assert.Equal(22f, seeded.splitTotal);

		LevelInfo[] levels;
		Database.FindUnlockedLevels(out levels);
		Assert.Equal(new[] { 1 }, levels.Select(l => l.OID));
		TruckInfo truck, inApp;
		Database.Truck(1, out truck);
		Database.Truck(30, out inApp);
		int[] attached;
		Database.FindAttachedUpgrades(truck, out attached);
		// The fitted parts are given in type order: 1, 6, 11 (index 0 of types 0–2), 21
		// (Pulverizer) and 16 (Boost).
		Assert.Equal(new[] { 1, 6, 11, 21, 16 }, attached);
		Assert.Equal(450 + 200, Database.FindTruckHorsePower(1));
		UpgradeInfo[] unlocked;
		Database.FindUnlockedUpgrades(UpgradeType.Car, truck, out unlocked);
		Assert.Equal(new[] { 1 }, unlocked.Select(u => u.OID));
		Database.FindUnlockedUpgrades(UpgradeType.Boost, inApp, out unlocked);
		Assert.Equal(new[] { 16, 17, 18, 19, 20 }, unlocked.Select(u => u.OID));
		// In-app truck 30 reports full power from the start; the profile's own truck 1 does not.
		Assert.True(Database.HasFullPower(30));
		Assert.False(Database.HasFullPower(1));
		ChampionshipProgress progress;
		Assert.True(Database.GetChampionshipProgress(2, out progress));
		// Progress for championship 2 starts as sixteen zeros, one per event.
		Assert.Equal(new int[16], progress.events);

		Database.Profile.cash = 99;
		Database.Save();
		Reopen();
		Assert.Equal(99, Database.Profile.cash);
	}

	[Fact]
	public void SystemPropertiesAndEventsAreStoredByKey()
	{
		Database.Open();
		// A missing key: Delete returns false, and Get returns false but still gives a non-null
		// property.
		Assert.False(Database.DeleteSystemProperty(P.Language));
		SystemProperty p;
		Assert.False(Database.GetSystemProperty(P.Language, out p));
		Assert.NotNull(p);

		// The created stamp of the next write is taken from this time.
		GameModeMachine.time = 12f;
		Database.SetSystemProperty(P.Language, "de", 3, 0.5f, true);
		Database.GetSystemProperty(P.Language, out p);
		Assert.Equal(("de", 3, 0.5f, true, 12f), (p.valString, p.valInt, p.valFloat, p.valBool, p.created));
		// The single-value overloads replace the whole row. After reopening, Language has "fr"
		// with valInt 0 and valBool false; the 3 and true from the earlier call are gone.
		Database.SetSystemProperty(P.Language, "fr");
		Database.SetSystemProperty(P.DaysPlayed, 7);
		Database.SetSystemProperty(P.CashBonusNotificationId, 5000000000L);
		Database.SetSystemProperty(P.Performance, 0.25f);
		Database.SetSystemProperty(P.RateButtonPressed, true);
		Reopen();

		// Five keys were set, so there are five rows: writing Language twice did not add a second
		// one.
		Assert.Equal(5, Database.SIAQODB.Count<SystemProperty>());
		Database.GetSystemProperty(P.Language, out p);
		Assert.Equal(("fr", 0, false), (p.valString, p.valInt, p.valBool));
		Database.GetSystemProperty(P.DaysPlayed, out p);
		Assert.Equal(7, p.valInt);
		Database.GetSystemProperty(P.CashBonusNotificationId, out p);
		Assert.Equal(5000000000L, p.valLong);
		Database.GetSystemProperty(P.Performance, out p);
		Assert.Equal(0.25f, p.valFloat);
		Database.GetSystemProperty(P.RateButtonPressed, out p);
		Assert.True(p.valBool);
		Assert.True(Database.DeleteSystemProperty(P.Performance));
		// A second delete of the same key finds nothing.
		Assert.False(Database.DeleteSystemProperty(P.Performance));
		Assert.False(Database.GetSystemProperty(P.Performance, out p));

		SystemEvent[] events;
		Assert.False(Database.ExistSystemEvent("SEEN"));
		// GetSystemEvent succeeds with an empty array where ExistSystemEvent says no.
		Assert.True(Database.GetSystemEvent("SEEN", out events));
		Assert.Empty(events);
		Database.SetSystemEvent(7, "SEEN");
		Database.SetSystemEvent(8, "SEEN");
		Database.SetSystemEvent(9, "OTHER");
		Reopen();
		Assert.True(Database.ExistSystemEvent("SEEN"));
		Database.GetSystemEvent("SEEN", out events);
		// Only the two SEEN events come back, in the order they were stored, carrying the time 12
		// set above.
		Assert.Equal(new[] { 7, 8 }, events.Select(e => e.id));
		Assert.Equal(12f, events[0].created);
	}

	[Fact]
	public void UnlocksReportTheirAchievementsAndPartsGiveHorsePower()
	{
		Setup();
		string log = Logged(delegate
		{
			// Trucks 2 to 5 are four unlocks, which is not enough; unlocking truck 6 makes five,
			// and that is the call expected to report OWN5.
			for (int t = 2; t <= 5; t++)
			{
				GameModeMachine.time = t;
				Database.SetUnlockedTruck(t);
			}
		});
		Assert.DoesNotContain("OWN5", log);
		GameModeMachine.time = 6;
		Assert.Contains("ReportAchievement OWN5 100", Logged(() => Database.SetUnlockedTruck(6)));
		GameModeMachine.time = 7;
		// The skip variant stores the in-app ident (28) on the unlock row and reports nothing.
		Assert.DoesNotContain("OWN5", Logged(() => Database.SetUnlockedTruckSkipHorsePower(7, 28)));
		TruckInfo[] trucks;
		Database.FindUnlockedTrucks(out trucks);
		Assert.Equal(new[] { 2, 3, 4, 5, 6, 7 }, trucks.Select(t => t.OID));
		TruckInfo last;
		// Truck 7 was unlocked last, at time 7.
		Assert.True(Database.FindLastTruckPurchased(false, out last));
		Assert.Equal(7, last.OID);
		Assert.Equal(28, Database.SIAQODB.Cast<TruckUnlocked>().Single(u => u.truck == 7).iapIdent);

		log = Logged(delegate
		{
			// Levels 2 to 15 together with the profile's level 1 are not all sixteen; unlocking
			// level 16 completes the set and reports LEVELS.
			for (int l = 2; l <= 15; l++)
			{
				Database.SetUnlockedLevel(l);
			}
		});
		Assert.DoesNotContain("LEVELS", log);
		Assert.Contains("ReportAchievement LEVELS 100", Logged(() => Database.SetUnlockedLevel(16)));
		// Unlocking an already unlocked level again leaves the count at 16.
		Database.SetUnlockedLevelSkipAchievement(16, 34);
		LevelInfo[] levels;
		Database.FindUnlockedLevels(out levels);
		Assert.Equal(16, levels.Length);

		TruckInfo truck;
		Database.Truck(2, out truck);
		int basePower = truck.horsepower;
		UpgradeInfo[] tier4;
		Database.Upgrades(4, out tier4);
		// The parts are unlocked at time 8, after truck 7. That is why
		// FindLastTruckPurchased(true, ...) below gives truck 2, while the call with false gave 7.
		GameModeMachine.time = 8;
		log = Logged(delegate
		{
			foreach (UpgradeInfo u in tier4)
			{
				Database.SetUnlockedUpgrade(2, u);
			}
		});
		Assert.DoesNotContain("OWN1000", log);
		Assert.True(Database.HasFullPower(2));
		Assert.True(Database.FindLastTruckPurchased(true, out last));
		Assert.Equal(2, last.OID);
		UpgradeInfo best, fitted;
		// Gives OID 5, the index-4 part of type 0, which at this point has been unlocked but not
		// yet fitted.
		Assert.True(Database.FindHighestAttachedUpgrade(0, 2, out best));
		Assert.Equal(5, best.OID);
		foreach (UpgradeInfo u in tier4)
		{
			Database.SetAttachedUpgrade(2, u, 0);
		}
		int[] attached;
		Database.FindAttachedUpgrades(truck, out attached);
		// After fitting the tier-4 set, the attached OIDs in type order are 5, 10, 15, 25 and 20.
		Assert.Equal(new[] { 5, 10, 15, 25, 20 }, attached);
		Assert.True(Database.FindAttachedUpgrade(UpgradeType.Pulverizer, truck, out fitted));
		Assert.Equal(25, fitted.OID);
		Assert.Equal(basePower + 850, Database.FindTruckHorsePower(2));
		int hp;
		Assert.True(Database.FindTruckHorsePower(truck, out hp));
		Assert.Equal(basePower + 850, hp);
		Database.FindTruckHorsePower(truck, 2, out hp);
		// With 2 the total is the base plus five terms, 160 + 105 + 36 + 44 + 125 = 470, against
		// 850 for the fitted tier-4 set.
		Assert.Equal(basePower + 160 + 105 + 36 + 44 + 125, hp);
		Database.FindInAppHorsePower(out hp);
		Assert.Equal(850, hp);
		Database.FindPartHorsePower(0, out hp);
		Assert.Equal(200, hp);
		Assert.Contains("ReportAchievement OWN1000 100", Logged(() => Database.SetUnlockedUpgrade(2, 4, 0, 3)));
		// Like the other Skip variants, this unlocks without the achievement report.
		Assert.DoesNotContain("OWN1000", Logged(() => Database.SetUnlockedUpgradeSkipHorsePower(2, tier4[0], 1)));

		Database.SIAQODB.StoreObject(new Result { results = 1, truck = 9 });
		Database.SIAQODB.StoreObject(new Result { results = 3, truck = 4 });
		Database.SIAQODB.StoreObject(new Result { results = 2, truck = 8 });
		// The result with the highest results value (3, truck 4) is taken as the last used, not
		// the one stored last.
		Assert.True(Database.FindLastTruckUsed(out last));
		Assert.Equal(4, last.OID);
	}

	[Fact]
	public void StorePurchasesGrantOnlyWhenPaidAndRevokingRefitsTheBestPartStillOwned()
	{
		Setup();
		int received = 0;
		// Store initialisation fires OnProductListReceived exactly once.
		Store.OnProductListReceived += () => received++;
		Store.InitaliseStore(Store.StoreType.UNITYEDITOR);
		Assert.Equal(1, received);
		Assert.True(Store.AllowPayments);
		GenericStoreProduct product;
		Assert.True(Store.GetProductInfo(Store.PRODUCT_ID.UNLOCK_LEVELS, out product));
		Assert.False(string.IsNullOrEmpty(product.formattedPrice));
		Assert.False(Store.GetProductInfo((Store.PRODUCT_ID)99, out product));

		List<Store.StoreResultEnum> answers = new List<Store.StoreResultEnum>();
		Store.PurchaseCallback done = (result, message, transaction) => answers.Add(result);
		LevelInfo[] levels;
		TruckInfo[] trucks;
		// Before editorPurchaseResult is set, the purchase fails and grants nothing: ident 35
		// stays off and only one level is unlocked.
		Store.PurchaseProduct(Store.PRODUCT_ID.UNLOCK_EVERYTHING, done);
		Assert.Equal(Store.StoreResultEnum.Failed, answers.Last());
		Assert.False(Database.GetIAPAvailable(35));
		Database.FindUnlockedLevels(out levels);
		Assert.Single(levels);

		Store.editorPurchaseResult = Store.StoreResultEnum.Success;
		Store.PurchaseProduct(Store.PRODUCT_ID.UNLOCK_LEVELS, done);
		Assert.Equal(Store.StoreResultEnum.Success, answers.Last());
		// UNLOCK_LEVELS turns on ident 34 and unlocks all 16 levels; removing 34 takes them back
		// to level 1 alone.
		Assert.True(Database.GetIAPAvailable(34));
		Database.FindUnlockedLevels(out levels);
		Assert.Equal(16, levels.Length);
		Database.RemoveIAPIdents(34);
		Assert.False(Database.GetIAPAvailable(34));
		Database.FindUnlockedLevels(out levels);
		Assert.Equal(new[] { 1 }, levels.Select(l => l.OID));

		Store.PurchaseProduct(Store.PRODUCT_ID.UNLOCK_TRUCKS, done);
		Database.FindUnlockedTrucks(out trucks);
		Assert.Equal(33, trucks.Length);
		// Removing UNLOCK_TRUCKS' ident 38 leaves no unlocked truck rows at all.
		Database.RemoveIAPIdents(38);
		Database.FindUnlockedTrucks(out trucks);
		Assert.Empty(trucks);

		// Product 29 unlocks only truck 27, while the in-app listing still covers all 33 trucks.
		Store.PurchaseProduct((Store.PRODUCT_ID)29, done);
		Database.FindUnlockedTrucks(out trucks);
		Assert.Equal(new[] { 27 }, trucks.Select(t => t.OID));
		Assert.True(Database.TrucksInAppOnly(out trucks));
		Assert.Equal(33, trucks.Length);

		// Truck 2's key buys its full power; the garage fits the parts tagged with the key.
		Assert.False(Database.HasFullPower(2));
		Store.PurchaseProduct((Store.PRODUCT_ID)1, done);
		Assert.True(Database.HasFullPower(2));
		UpgradeInfo[] tier4;
		Database.Upgrades(4, out tier4);
		Database.SetAttachedUpgrade(2, tier4[0], 1);
		int fullPower = Database.FindTruckHorsePower(2);
		Database.RemoveIAPIdents(1);
		Assert.False(Database.HasFullPower(2));
		// Revoking ident 1 drops truck 2's full power. The fitted tier-4 engine part gives way to
		// the best engine still owned, OID 1, so the total falls by 280 and gains 80.
		Assert.Equal(fullPower - 280 + 80, Database.FindTruckHorsePower(2));
		TruckInfo truck;
		UpgradeInfo engine;
		Database.Truck(2, out truck);
		Database.FindAttachedUpgrade(UpgradeType.Car, truck, out engine);
		Assert.Equal(1, engine.OID);

		Store.PurchaseProduct(Store.PRODUCT_ID.UNLOCK_EVERYTHING, done);
		Database.FindUnlockedLevels(out levels);
		Database.FindUnlockedTrucks(out trucks);
		Assert.Equal((16, 33), (levels.Length, trucks.Length));
		// UNLOCK_EVERYTHING grants all levels and trucks and a cash multiplier of 6, so 1000 pays
		// 6000. Its ident 35 is then removed so the multiplier checks below start without it.
		Assert.Equal(6, Database.MultiplierCash());
		Assert.Equal(6000, Database.MultiplyCash(1000));
		Database.RemoveIAPIdents(35);

		int rows = Database.SIAQODB.Count<TruckUnlocked>() + Database.SIAQODB.Count<LevelUnlocked>() + Database.SIAQODB.Count<UpgradeUnlocked>();
		Store.PurchaseProduct(Store.PRODUCT_ID.REMOVE_ADS, done);
		Store.PurchaseProduct(Store.PRODUCT_ID.REWARD_MULTIPLIER_TWO, done);
		// REMOVE_ADS and REWARD_MULTIPLIER_TWO add no unlock rows. TWO alone gives 1000 × 2 =
		// 2000.
		Assert.Equal(rows, Database.SIAQODB.Count<TruckUnlocked>() + Database.SIAQODB.Count<LevelUnlocked>() + Database.SIAQODB.Count<UpgradeUnlocked>());
		Assert.True(Database.GetIAPAvailable(33));
		Assert.Equal(2000, Database.MultiplyCash(1000));
		Store.PurchaseProduct(Store.PRODUCT_ID.REWARD_MULTIPLIER_THREE, done);
		// With both multiplier products held the multiplier is 6 = 2 × 3. Clearing ident 36 leaves
		// 3, so 36 is the ident that TWO turned on.
		Assert.Equal(6, Database.MultiplierCash());
		Database.SetIAPAvailable(36, false);
		Assert.False(Database.GetIAPAvailable(36));
		Assert.Equal(3, Database.MultiplierCash());
		Assert.Contains("no purchases to restore", Logged(Store.RestorePurchasesDevice));
	}

	[Fact]
	public void DragAndFreestyleResultsKeepTheBestAndAreFoundByRoundAndLevel()
	{
		Setup();
		float total, points;
		Database.GetTotalDragTime(out total);
		DragResult best;
		// Two stores for level 1 raise the count from the 16 seeded rows to 17. The best kept has
		// a total of 10, and it does not keep the OID 5 passed in.
		Database.SetDragScore(new DragResult { OID = 5, level = 1, splitTotal = 10f });
		Database.SetDragScore(new DragResult { level = 1, splitTotal = 15f });
		Assert.Equal(17, Database.SIAQODB.Count<DragResult>());
		Assert.True(Database.GetDragScore(1, out best));
		Assert.Equal(10f, best.splitTotal);
		Assert.NotEqual(5, best.OID);
		Assert.True(Database.FindBestDragResult(1, out best));
		Assert.Equal(10f, best.splitTotal);
		float after;
		Database.GetTotalDragTime(out after);
		Assert.Equal(total - 12000f, after, 1);
		List<DragResult> all;
		Database.GetAllDragScores(out all);
		// All drag scores come back sorted by splitTotal, highest first.
		Assert.Equal(all.OrderByDescending(d => d.splitTotal).Select(d => d.OID), all.Select(d => d.OID));
		Database.SetDragScore(new DragResult { level = 1, splitTotal = 8f });
		Database.FindBestDragResult(1, out best);
		Assert.Equal(8f, best.splitTotal);

		// Round 7 of result set 4 holds trucks 1–6. Their totals are 9, 8, 7, 7, 6, 5 and their
		// scores 10·i % 7 = 0, 3, 6, 2, 5, 1. Trucks 1, 3 and 5 led, with leadTime i, and truck 4
		// is the grand final. Traced through the asserts: the best two are trucks 6 and 5, the
		// non-leaders are 2, 4 and 6, the longest lead is truck 5 (i = 4), the best score is 6 and
		// the winner is truck 4.
		float[] totals = { 9f, 8f, 7f, 7f, 6f, 5f };
		for (int i = 0; i < totals.Length; i++)
		{
			Database.SIAQODB.StoreObject(new DragResult { level = 99, results = 4, round = 7, truck = i + 1, splitTotal = totals[i], score = 10 * i % 7,
				leader = i % 2 == 0, leadTime = i, roundType = i == 3 ? FixtureRoundType.grandfinal : FixtureRoundType.round });
		}
		DragResult[] results;
		DragRound round = new DragRound { OID = 7 };
		DragResults set = new DragResults { OID = 4 };
		Database.FindBestDragResults(round, 2, out results);
		Assert.Equal(new[] { 6, 5 }, results.Select(r => r.truck));
		Assert.True(Database.FindBestDragResults1vs2(7, out results));
		Assert.Equal(new[] { 2, 4, 6 }, results.Select(r => r.truck));
		Assert.True(Database.FindLongestDragLead(set, out best));
		Assert.Equal(5, best.truck);
		Database.FindBestDragScore(set, out best);
		Assert.Equal(6, best.score);
		Database.FindFastestDrag(set, out best);
		Assert.Equal(6, best.truck);
		Assert.True(Database.FindDragWinner(set, out best));
		Assert.Equal(4, best.truck);
		Assert.True(Database.FindDragResult(7, FixtureRoundType.grandfinal, 4, out best));
		Assert.True(Database.FindDragResult(7, 3, out best));
		Assert.Equal(7f, best.splitTotal);

		// The first call returns false. The totals below, 300 + 700 = 1000 and trucks 5 then 4 in
		// set 3, show that its 500 points are not kept once truck 4's 300 is stored for level 1.
		Assert.False(Database.SetFreestyleScore(new FreestyleResult { level = 1, results = 3, truck = 2, points = 500f }));
		Database.SetFreestyleScore(new FreestyleResult { level = 1, results = 3, truck = 4, points = 300f });
		Database.SetFreestyleScore(new FreestyleResult { level = 2, results = 3, truck = 5, points = 700f });
		FreestyleResult fr;
		Assert.True(Database.GetFreestyleScore(1, out fr));
		Assert.Equal(300f, fr.points);
		Assert.True(Database.FindBestFreestyleResult(2, out fr));
		Assert.Equal(5, fr.truck);
		Database.GetTotalFreestylePoints(out points);
		Assert.Equal(1000f, points);
		List<FreestyleResult> allFree;
		Database.GetAllFreeStyleScores(out allFree);
		Assert.Equal(new[] { 700f, 300f }, allFree.Select(f => f.points));
		FreestyleResult[] freeResults;
		Database.FindFreestyleResults(new FreestyleResults { OID = 3 }, out freeResults);
		Assert.Equal(new[] { 5, 4 }, freeResults.Select(f => f.truck));
		Assert.True(Database.FindFreestyleResult(3, 4, out fr));

		LeaderboardResult board;
		Database.SIAQODB.StoreObject(new LeaderboardResult { key = "LEVEL02" });
		Database.SIAQODB.StoreObject(new LeaderboardResult { key = "LEVEL01" });
		Assert.True(Database.FindLeaderboardResult("LEVEL01", out board));
		// LEVEL01 was stored second, so it has OID 2, and the oldest result is LEVEL02.
		Assert.Equal(2, board.OID);
		Assert.True(Database.FindOldestLeaderboardResult(out board));
		Assert.Equal("LEVEL02", board.key);
	}

	[Fact]
	public void ChampionshipResultsScoreByFinishingOrderAndKeepTheBestProgress()
	{
		Setup();
		ChampionshipResults run = new ChampionshipResults { championship = 1, truck = 1 };
		Database.SIAQODB.StoreObject(run);
		float[] difficulty = { 0.2f, 0.5f, 0.7f };
		for (int t = 1; t <= 3; t++)
		{
			Database.SIAQODB.StoreObject(new ChampionshipEntrant { results = run.OID, truck = t, difficulty = difficulty[t - 1] });
		}
		Database.SIAQODB.StoreObject(new ChampionshipEntrant { results = run.OID + 1, truck = 9 });

		ChampionshipResults open;
		Assert.True(Database.FindUnfinishedChampionship(1, out open));
		Assert.Equal(run.OID, open.OID);
		ChampionshipResults none;
		Assert.False(Database.FindUnfinishedChampionship(2, out none));
		// The two finishing orders put truck 1 second then first, truck 2 first then third, and
		// truck 3 third then second. The totals 43, 35 and 28 fit 25, 18 and 10 points for the
		// three places.
		Assert.True(Database.AddChampionshipResults(ref open, new[] { 2, 1, 3 }));
		Assert.Equal(1, open.nextEvent);
		ChampionshipProgress progress;
		Database.GetChampionshipProgress(1, out progress);
		Assert.Equal(2, progress.events[0]);
		// A lower value (1) does not replace the stored 2 for event 0, while event 5 takes the 3.
		Database.SetChampionshipProgress(1, 0, 1);
		Database.SetChampionshipProgress(1, 5, 3);
		Database.GetChampionshipProgress(1, out progress);
		Assert.Equal((2, 3), (progress.events[0], progress.events[5]));
		Database.AddChampionshipResults(ref open, new[] { 1, 3, 2 });
		Database.GetChampionshipProgress(1, out progress);
		Assert.Equal(3, progress.events[1]);

		ChampionshipEntrant[] entrants;
		Database.FindChampionshipEntrants(run.OID, out entrants);
		Assert.Equal(new[] { (1, 43), (2, 35), (3, 28) }, entrants.Select(e => (e.truck, e.points)));
		Database.SIAQODB.StoreObject(new ChampionshipEntrant { results = run.OID, truck = 33, points = 99, difficulty = 1f });
		TruckInfo[] trucks;
		// The returned TruckInfo rows carry each entrant's difficulty. Passing the player's truck
		// leaves it out, and a set that holds only the player's truck gives false.
		Assert.True(Database.FindChampionshipEntrants(run.OID, out trucks));
		Assert.Equal(new[] { (1, 0.2f), (2, 0.5f), (3, 0.7f), (33, 1f) }, trucks.Select(t => (t.OID, t.difficulty)).OrderBy(t => t.OID));
		TruckInfo player;
		Database.Truck(1, out player);
		Assert.True(Database.FindChampionshipEntrants(run.OID, out trucks, player));
		Assert.Equal(new[] { (2, 0.5f), (3, 0.7f), (33, 1f) }, trucks.Select(t => (t.OID, t.difficulty)).OrderBy(t => t.OID));
		Assert.False(Database.FindChampionshipEntrants(run.OID + 1, out trucks, new TruckInfo { OID = 9 }));

		open.finished = DateTime.Now;
		Database.SIAQODB.StoreObject(open);
		Assert.False(Database.FindUnfinishedChampionship(1, out open));

		// Thirteen trucks fall into bands: index 0 gets 0, 1–2 get 0.2, 3–5 get 0.5, 6–8 get 0.7
		// and 9–11 get 1, while index 12 keeps its 9. prevDifficulty at indexes 0, 2, 5, 8 and 11
		// reads 0, 0, 0.2, 0.5 and 0.7.
		TruckInfo[] grid = Enumerable.Range(0, 13).Select(i => new TruckInfo { difficulty = 9f, prevDifficulty = 9f }).ToArray();
		Database.SetDifficulties(ref grid);
		Assert.Equal(new[] { 0f, 0.2f, 0.2f, 0.5f, 0.5f, 0.5f, 0.7f, 0.7f, 0.7f, 1f, 1f, 1f, 9f }, grid.Select(t => t.difficulty));
		Assert.Equal(new[] { 0f, 0f, 0.2f, 0.5f, 0.7f, 9f }, new[] { 0, 2, 5, 8, 11, 12 }.Select(i => grid[i].prevDifficulty));
		Database.SetDifficultiesDrag(ref grid);
		Assert.Equal(new[] { 0.05f, 0.07f, 0.1f, 0.13f, 0.15f, 9f }, new[] { 0, 2, 5, 8, 11, 12 }.Select(i => grid[i].difficulty));
	}

	[Fact]
	public void BannedAddressesReplaysAndDamageInfoAreKept()
	{
		Setup();
		NetworkAddress[] banned;
		// With nothing banned, GetBanned returns false and a null array. A repeated ban is stored
		// once, which is why two addresses remain.
		Assert.False(Database.GetBanned(out banned));
		Assert.Null(banned);
		Database.SetBanned("10.0.0.1");
		Database.SetBanned("10.0.0.1");
		Database.SetBanned("10.0.0.2");
		Assert.True(Database.IsBanned("10.0.0.1"));
		Assert.True(Database.GetBanned(out banned));
		Assert.Equal(new[] { "10.0.0.1", "10.0.0.2" }, banned.Select(n => n.ipAddress));
		Database.RemoveBanned("10.0.0.1");
		Assert.False(Database.IsBanned("10.0.0.1"));
		Assert.Single(Database.SIAQODB.Cast<NetworkAddress>());

		ReplayData replay = new ReplayData { name = "run", roots = new[] { new ReplayRootData { objects = new[] { new ReplayObjectData(), new ReplayObjectData() } } } };
		Database.SaveReplay(replay);
		// Saving under an existing name replaces that replay, so "run" and "other" make two rows,
		// and "run" now has no roots.
		Database.SaveReplay(new ReplayData { name = "run", roots = new ReplayRootData[0] });
		Database.SaveReplay(new ReplayData { name = "other" });
		Reopen();
		ReplayData found;
		Assert.Equal(2, Database.SIAQODB.Count<ReplayData>());
		Assert.True(Database.GetReplay("run", out found));
		Assert.Empty(found.roots);
		Assert.True(Database.GetReplay(found.OID, out found));
		Assert.Equal("run", found.name);
		Database.SaveReplay(replay);
		Database.GetReplay("run", out found);
		Assert.Equal(2, found.roots.Single().objects.Count());
		Database.DeleteReplay("run");
		Assert.False(Database.GetReplay("run", out found));

		// The cache is cleared before and after so that cached instances do not carry into other
		// tests; the two lookups must return the same instance.
		DamageInfoCache.Clear();
		DamageInfo damage = new DamageInfo();
		Assert.True(Database.SetDamageInfo(damage));
		Assert.True(damage.OID > 0);
		DamageInfo a, b;
		Assert.False(Database.FindDamageInfo(0, out a));
		Assert.False(Database.FindDamageInfo(damage.OID + 1, out a));
		Assert.True(Database.FindDamageInfo(damage.OID, out a));
		Assert.True(Database.FindDamageInfo(damage.OID, out b));
		Assert.Same(a, b);
		DamageInfoCache.Clear();
	}

	[Fact]
	public void UpdateStoresTheVersionAndShrinkCloseAndReopenKeepEverything()
	{
		Setup();
		// Update is expected to log a restore attempt on the first call and not on the second. It
		// records the bundle version in PlayerPrefs and iPhoneExtra.Version as a system property.
		Assert.Contains("no purchases to restore", Logged(() => Database.Update(1.0f)));
		Assert.Equal(StaticSettings.bundleVersion, PlayerPrefs.GetFloat("Version", 0f));
		SystemProperty p;
		Database.GetSystemProperty(P.Version, out p);
		Assert.Equal(iPhoneExtra.Version, p.valFloat);
		Assert.DoesNotContain("restore", Logged(() => Database.Update(1.02f)));

		Database.SetUnlockedTruck(5);
		Database.SetIAPAvailable(36);
		Database.Profile.cash = 7;
		Database.Save();
		Database.Shrink();
		Database.Close();
		// After Close, queries throw until the database is opened again.
		Assert.Throws<InvalidOperationException>(() => Database.SIAQODB.Count<Profile>());
		Sqo.Siaqodb.ResetCache();
		Database.Open();

		Assert.Equal(7, Database.Profile.cash);
		Assert.Equal(33, Database.SIAQODBI.Count<TruckInfo>());
		TruckInfo[] trucks;
		Database.FindUnlockedTrucks(out trucks);
		Assert.Equal(new[] { 5 }, trucks.Select(t => t.OID));
		// Truck 1 keeps its seeded 650 horsepower, the same 450 + 200 as after profile creation.
		Assert.Equal(650, Database.FindTruckHorsePower(1));
		Assert.True(Database.ExistSystemEvent("DATABASE_INIT"));
	}

	[Fact]
	public void StoreReplacesSetOidsAndHandsOutFreshCopies()
	{
		Setup();
		TruckInfo truck, again;
		// Reads return fresh copies: changing one, down to its nested prefab array, leaves the
		// store untouched, and two reads never give the same instance.
		Database.Truck(1, out truck);
		truck.displayName = "CHANGED";
		truck.upgradePrefab[0][0] = "changed";
		Database.Truck(1, out again);
		Assert.Equal("FIRESTONE 2010", again.displayName);
		Assert.Equal("engine_0", again.upgradePrefab[0][0]);
		Assert.NotSame(Database.SIAQODBI.Cast<TruckInfo>().First(), Database.SIAQODBI.Cast<TruckInfo>().First());

		// Storing an object whose OID is already set replaces that row, so the count stays 33.
		Database.SIAQODBI.StoreObject(truck);
		Assert.Equal(33, Database.SIAQODBI.Count<TruckInfo>());
		Database.Truck(1, out again);
		Assert.Equal("CHANGED", again.displayName);

		// The query is evaluated each time it is enumerated, so it sees later stores. Once every
		// row is deleted, new rows get OIDs 1 and 2 again.
		var query = Database.SIAQODB.Cast<NetworkAddress>();
		Assert.Empty(query);
		Database.SetBanned("10.0.0.9");
		Database.SetBanned("10.0.0.8");
		Assert.Equal(new[] { 1, 2 }, query.Select(n => n.OID));
		foreach (NetworkAddress n in query)
		{
			Database.SIAQODB.Delete(n);
		}
		Assert.Empty(query);
		Database.SetBanned("10.0.0.7");
		Database.SetBanned("10.0.0.6");
		Assert.Equal(new[] { 1, 2 }, query.Select(n => n.OID));
	}
}
