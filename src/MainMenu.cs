using UnityEngine;

/// <summary>
/// The main menu screen: the truck carousel with its buttons and panels, the single-event level
/// view and the championship picker. GameModeMainMenu drives it.
/// </summary>
public class MainMenu : Menu
{
	public UIButton btnNext;
	public UIButton btnPrev;
	public UIButton btnMainGarage;
	public UIButton btnMainSingleEvent;
	public UIButton btnMainChampionship;
	public UIButton btnEventBack;
	public UIButton btnEventDrag;
	public UIButton btnEventFreestyle;
	public UIButton btnEventPractice;
	public UIButton btnInfo;
	public UIButton btnLeaderboard;
	public UIButton btnAchievements;
	public UIButton btnBuyBack;
	public UIButton btnChampionshipBack;
	public UIButton btnChampionshipSelect;
	public UIButton btnNews;
	public UIButton btnMainOptions;
	public UIButton btnExit;
	public UIButton removeAdsButton;
	
	public Menu single;
	public Menu main;
	public Menu leaderboard;
	public Menu options;
	public Menu news;
	public Menu removeAds;
	public UITruckBuyButton buy;
	public UIChampionshipSelect championship;
	
	public Renderer level_display;
	public SpriteText level_name;
	public SpriteText stat_1st;
	public SpriteText stat_points;
	public SpriteText stat_time;
	public SpriteText truck_name;
	
	public UIProgressBar horsePower;
	public UINumber power;
	public Transform camLight;
	public CameraBase camPerspective;
	
	private static MainMenu instance;
	
	public static MainMenu Instance
	{
		get
		{
			if (instance == null)
			{
				instance = (MainMenu)FindObjectOfType(typeof(MainMenu));
			}
			return instance;
		}
	}
	
	public override void Awake()
	{
		base.Awake();
		instance = this;
	}
	
	/// <summary>
	/// Keeps the level display's height and fits its width to the screenshot's proportions.
	/// </summary>
	public void ResizeLevelDisplay()
	{
		Texture texture = level_display.material.mainTexture;
		if (texture != null && texture.height > 0)
		{
			Vector3 scale = level_display.transform.localScale;
			scale.x = scale.y * texture.width / texture.height;
			level_display.transform.localScale = scale;
		}
	}
}
