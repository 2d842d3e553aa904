using System;

/// <summary>
/// Catalogue rows kept in the internal store (Database.SIAQODBI). DatabaseAssets.Apply writes them
/// with fixed OIDs, so storing one again replaces the row with the same OID.
/// </summary>
namespace InternalEntities
{
	public class TruckInfo
	{
		public int OID;
		public string displayName;
		public string body;
		public string chassis;
		public string logo;
		public float bodyPositionX;
		public float bodyPositionY;
		public float bodyPositionZ;
		public bool unlocked;
		public bool isInApp;
		/// <summary>
		/// The store's formatted price of an in-app truck, empty when the store does not know it.
		/// </summary>
		public string inappPrice = string.Empty;
		public int cost;
		public int horsepower;
		public int purchaseKey;
		public int index;
		public float difficulty;
		public float prevDifficulty;
		/// <summary>
		/// Outer index is the part slot (UpgradeInfo.type), inner index the tier 0 to 4.
		/// </summary>
		public string[][] upgradePrefab;
	}
	
	public class UpgradeInfo
	{
		public int OID;
		/// <summary>
		/// The part slot: 0 engine, 1 intake, 2 exhaust, 3 transmission, 4 suspension.
		/// </summary>
		public int type;
		/// <summary>
		/// The tier within the slot, 0 to 4.
		/// </summary>
		public int index;
		public string prefab;
		public string prefab_icon;
		public bool unlocked;
		public int cost;
		public int horsepower;
		public float listScale;
		public float listYOffest;
		public float inAppPrice;
		public string displayName;
		
		public string PrefabIcon
		{
			get
			{
				return prefab_icon;
			}
		}
		
		/// <summary>
		/// True when one of the upgrades is of the given tier.
		/// </summary>
		public static bool Contains(UpgradeInfo[] upgrades, int index)
		{
			return Array.Exists(upgrades, u => u.index == index);
		}
	}
	
	public class LevelInfo
	{
		/// <summary>
		/// The level the player is in or returns to; GameModeMainMenu opens its view when set.
		/// </summary>
		public static LevelInfo Current { get; set; }
		
		public int OID;
		public int championship;
		public string levelName;
		public string prefab;
		public string leaderboard;
		public bool unlocked;
		public int[] positionEarnings;
		public float[] minSplit;
		public int allowedTime;
		public int overtime;
		public int damageOffset;
		public int minDragScore;
		public int maxDragScore;
		public int minFreestyleScore;
		public int maxFreestyleScore;
		public float decrease_flame;
		public float multiplier_flame;
		public float difficulty;
	}
	
	public class ChampionshipInfo
	{
		/// <summary>
		/// The championship the player is in or returns to.
		/// </summary>
		public static ChampionshipInfo Current { get; set; }
		
		public int OID;
		public string championshipName;
		public string logo;
		public int[] points;
		public int[] positionEarnings;
	}
	
	public class EventInfo
	{
		public int OID;
		public EventInfoType type;
		public int level;
		public int championship;
		
		public EventInfo(int championship, int level)
		{
			this.championship = championship;
			this.level = level;
		}
	}
	
	public class DamageInfo
	{
		public int OID;
	}
	
	public enum EventInfoType
	{
		FREESTYLE,
		STUNT
	}
	
	/// <summary>
	/// The part slots in the catalogue's type order (0 to 4), under the names CameraRotate gives
	/// their zoom presets.
	/// </summary>
	public enum UpgradeType
	{
		Car,
		Gun,
		Miner,
		Pulverizer,
		Boost
	}
	
	public static class InfoExtensions
	{
		public static bool Contains(TruckInfo[] trucks, TruckInfo truck)
		{
			return Array.Exists(trucks, t => t.OID == truck.OID);
		}
		
		public static bool Contains(LevelInfo[] levels, LevelInfo level)
		{
			return Array.Exists(levels, l => l.OID == level.OID);
		}
		
		public static bool Contains(this UpgradeInfo[] upgrades, UpgradeInfo upgrade)
		{
			return Array.Exists(upgrades, u => u.OID == upgrade.OID);
		}
		
		public static int[] ToTrucks(this GameEntities.TruckUnlocked[] unlocked)
		{
			return Array.ConvertAll(unlocked, u => u.truck);
		}
		
		public static int[] ToLevels(this GameEntities.LevelUnlocked[] unlocked)
		{
			return Array.ConvertAll(unlocked, u => u.level);
		}
		
		public static int[] ToUpgrades(this GameEntities.UpgradeUnlocked[] unlocked)
		{
			return Array.ConvertAll(unlocked, u => u.upgrade);
		}
		
		public static int[] ToUpgrades(this GameEntities.UpgradeAttached[] attached)
		{
			return Array.ConvertAll(attached, u => u.upgrade);
		}
	}
}
