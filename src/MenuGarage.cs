using UnityEngine;

/// <summary>
/// The garage screen: part type buttons, part buttons, the cheat menu of store products, the
/// full power offer and the buy panel. GameModeGarage drives it.
/// </summary>
public class MenuGarage : Menu
{
	public UIButton back;
	public UIButton buyButton;
	public UIButton inappButton;
	public UIButton upgrades;
	public UIButton cheats;
	
	/// <summary>
	/// The garage's wheels, set where the truck's own wheels are.
	/// </summary>
	public Transform[] wheels;
	
	public Menu menu;
	public Menu upgradeMenu;
	public Menu cheatMenu;
	public UICheatButton[] cheatMenus;
	
	public UIProgressBar horsepowerProgress;
	public UINumber power;
	
	public UIGarageBuyEverything buyEverything;
	public UIGarageFullPower fullPowerUpgrade;
	public UIGarageBuyInfo buyInfo;
	
	private static MenuGarage instance;
	
	public static MenuGarage Instance
	{
		get
		{
			if (instance == null)
			{
				instance = (MenuGarage)FindObjectOfType(typeof(MenuGarage));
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
	/// The garage opens on the overview; the part tier buttons, found while it was built, wait
	/// for a part type to be picked.
	/// </summary>
	public override void Start()
	{
		base.Start();
		upgradeMenu.Visibility = false;
	}
}
