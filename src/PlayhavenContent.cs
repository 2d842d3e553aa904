using UnityEngine;

/// <summary>
/// Content placements of a promotion service, which is not part of this program: a request is
/// logged with its placement.
/// </summary>
public class PlayhavenContent
{
	public class Placement
	{
		private string name;
		
		public Placement(string name)
		{
			this.name = name;
		}
		
		public void Request()
		{
			Debug.Log("PlayhavenContent: Request " + name);
		}
	}
	
	public static PlayhavenContent Instance = new PlayhavenContent();
	
	public Placement mainmenu = new Placement("mainmenu");
}
