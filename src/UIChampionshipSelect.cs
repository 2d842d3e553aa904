using UnityEngine;

/// <summary>
/// The championship picker of the main menu: which championship is selected (its OID is the
/// value plus one), its name and a trophy per event.
/// </summary>
public class UIChampionshipSelect : Menu
{
	public lint selected;
	public UITrophy[] trophies;
	public SpriteText championshipName;
	
	public override void Awake()
	{
		base.Awake();
		selected = new lint(0, Database.SIAQODBI.Count<InternalEntities.ChampionshipInfo>() - 1);
		ShowName();
	}
	
	public void Next()
	{
		selected.Next();
		ShowName();
	}
	
	public void Previous()
	{
		selected.Previous();
		ShowName();
	}
	
	private void ShowName()
	{
		InternalEntities.ChampionshipInfo info;
		if (Database.Championship(selected.Value + 1, out info))
		{
			championshipName.Text = info.championshipName;
		}
	}
}
