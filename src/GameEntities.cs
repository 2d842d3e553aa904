/*
 * Plain records of player data: profile, settings, unlocks and attached upgrades, race and
 * championship results, and replays. They hold only public fields, apart from a few key-setting
 * constructors and one read-only property. Most link to each other and to catalogue rows by int
 * fields such as truck, level and results. GameModeChampionship, for one, fills a new
 * ChampionshipResults from the championship's OID and Profile.truck, then passes it to
 * Database.SIAQODB.StoreObject.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Player data kept in the external store (Database.SIAQODB).
/// </summary>
namespace GameEntities
{
	public class Profile
	{
		public int OID;
		public string name;
		public int cash;
		/// <summary>
		/// GameModeChampionship copies this into each new run's truck, and the event and
		/// championship modes pass it to the main menu when Escape leaves them.
		/// </summary>
		public int truck;
		public int level;
	}
	
	/// <summary>
	/// One setting; its OID is the Database.SystemPropertyEnum value.
	/// </summary>
	public class SystemProperty
	{
		public int OID;
		public string valString;
		public int valInt;
		public long valLong;
		public float valFloat;
		public bool valBool;
		public float created;
	}
	
	public class SystemEvent
	{
		public const int SYSTEM_EVENT_DATABASE_INIT = 1;
		
		public int OID;
		public int id;
		public string evt;
		public float created;
	}
	
	public class IAPInfo
	{
		public int OID;
		public int productIdentifier;
		public bool available;
	}
	
	public enum FixtureRoundType
	{
		round,
		grandfinal
	}
	
	public class DragResult
	{
		public int OID;
		public int level;
		public int truck;
		public int results;
		public int round;
		public FixtureRoundType roundType;
		public float[] splits;
		public float splitTotal;
		public bool isPlayer;
		public bool leader;
		public float leadTime;
		public float score;
		
		/// <summary>
		/// Returns splitTotal as stored and does not add up splits, so code that fills splits must
		/// also set splitTotal for the two to agree.
		/// </summary>
		public float Total
		{
			get
			{
				return splitTotal;
			}
		}
	}
	
	public class DragResults
	{
		public int OID;
	}
	
	public class DragRound
	{
		public int OID;
	}
	
	public class FreestyleResults
	{
		public int OID;
	}
	
	public class FreestyleResult
	{
		public int OID;
		public int level;
		public int results;
		public int truck;
		public float points;
	}
	
	public class TruckUnlocked
	{
		public int OID;
		public int truck;
		public float unlockTime;
		public int iapIdent;
		
		/// <summary>
		/// Sets only the truck, so OID, unlockTime and iapIdent stay 0 until assigned. Declaring
		/// this constructor removes the parameterless one, so every creation must name a truck.
		/// </summary>
		public TruckUnlocked(int truck)
		{
			this.truck = truck;
		}
	}
	
	public class LevelUnlocked
	{
		public int OID;
		public int level;
		public int iapIdent;
		
		public LevelUnlocked(int level)
		{
			this.level = level;
		}
	}
	
	public class UpgradeUnlocked
	{
		public int OID;
		public int truck;
		public int upgrade;
		public int type;
		public int index;
		public int iapIdent;
		public float unlockTime;
		
		/// <summary>
		/// Only the four keys are set here; iapIdent and unlockTime start at 0.
		/// </summary>
		public UpgradeUnlocked(int truck, int upgrade, int type, int index)
		{
			this.truck = truck;
			this.upgrade = upgrade;
			this.type = type;
			this.index = index;
		}
	}
	
	public class UpgradeAttached
	{
		public int OID;
		public int truck;
		public int upgrade;
		public int type;
		public int index;
		public int iapIdent;
		
		public UpgradeAttached(int truck, int upgrade, int type, int index)
		{
			this.truck = truck;
			this.upgrade = upgrade;
			this.type = type;
			this.index = index;
		}
	}
	
	/// <summary>
	/// The best result of each event of a championship, one slot per event.
	/// </summary>
	public class ChampionshipProgress
	{
		public int OID;
		public int championship;
		public int[] events;
		
		/// <summary>
		/// Gives one zero slot per event, so eventCount 3 gives {0, 0, 0}. A count of 0 gives an
		/// empty array, and a negative count throws OverflowException.
		/// </summary>
		public ChampionshipProgress(int eventCount)
		{
			events = new int[eventCount];
		}
	}
	
	/// <summary>
	/// One run of a championship; finished is DateTime.MaxValue while it is unfinished.
	/// </summary>
	public class ChampionshipResults
	{
		public int OID;
		/// <summary>
		/// Holds the OID of the ChampionshipInfo the run belongs to, as GameModeChampionship.Open
		/// sets it.
		/// </summary>
		public int championship;
		public int truck;
		public int nextEvent;
		/// <summary>
		/// This initializer alone marks a new run unfinished; GameModeChampionship.Open still sets
		/// MaxValue again before storing the run.
		/// </summary>
		public DateTime finished = DateTime.MaxValue;
	}
	
	public class ChampionshipEntrant
	{
		public int OID;
		public int results;
		public int truck;
		public int points;
		public float difficulty;
		public float prevDifficulty;
	}
	
	public class Result
	{
		public int OID;
		public int results;
		public int truck;
	}
	
	public class LeaderboardResult
	{
		public int OID;
		public string key;
	}
	
	public class NetworkAddress
	{
		public int OID;
		public string ipAddress;
		public bool banned;
	}
	
	public class ReplayData
	{
		public int OID;
		public string name;
		public IEnumerable<ReplayRootData> roots;
	}
	
	public class ReplayRootData
	{
		public int OID;
		public IEnumerable<ReplayObjectData> objects;
	}
	
	public class ReplayObjectData
	{
		public int OID;
	}
}
