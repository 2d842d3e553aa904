using UnityEngine;

/// <summary>
/// The trophy won in one championship event: 0 none, 1 gold, 2 silver, 3 bronze.
/// </summary>
public class UITrophy : MonoBehaviour
{
	private static readonly string[] names = { "-", "GOLD", "SILVER", "BRONZE" };
	
	public SpriteText label;
	
	public void Set(int place)
	{
		label.Text = place >= 0 && place < names.Length ? names[place] : names[0];
	}
}
