using System;
using UnityEngine;
using GameEntities;
using InternalEntities;

/// <summary>
/// A run of a championship. The events themselves are not part of this program: the mode keeps
/// the run, records a new one as unfinished so it can be resumed, and Escape goes back to the
/// main menu.
/// </summary>
public class GameModeChampionship : GameModeBase
{
	private ChampionshipInfo championship;
	private ChampionshipResults results;
	
	public GameModeChampionship(ChampionshipInfo championship)
	{
		this.championship = championship;
	}
	
	public GameModeChampionship(ChampionshipInfo championship, ChampionshipResults results)
	{
		this.championship = championship;
		this.results = results;
	}
	
	public override void Session()
	{
		sessionVisit++;
	}
	
	public override void Open(GameModeMachine m)
	{
		ChampionshipInfo.Current = championship;
		if (results == null)
		{
			results = new ChampionshipResults();
			results.championship = championship.OID;
			results.truck = Database.Profile.truck;
			results.finished = DateTime.MaxValue;
			Database.SIAQODB.StoreObject(results);
		}
		Debug.Log("GameModeChampionship: " + championship.championshipName + " run " + results.OID + " with truck " + results.truck);
		gameModeLoaded(1);
	}
	
	public override void Close(GameModeMachine m)
	{
		Database.Save();
	}
	
	public override void ManualUpdate(GameModeMachine m)
	{
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			GameModeMachine.Instance.Mode = new GameModeMainMenu(Database.Profile.truck, null, ChampionshipInfo.Current);
		}
	}
}
