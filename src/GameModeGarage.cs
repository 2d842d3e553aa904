/*
 * Runs the truck garage screen: it places or spawns the player truck, builds the garage UI and
 * orbit camera, and lets the player view, swap, buy and install truck upgrades for in-game cash or
 * store products. Open and TruckLoaded build the screen and register the button delegates. The UI
 * then moves between two camera states: Orbit, which shows one preview per upgrade type through
 * PrepareUpgradeButtons, and Zoom, which shows the parts of one type through PrepareUpgrade and
 * PreparePartButtons. Purchases update Database and then rebuild the buttons and horsepower
 * display. Close cancels the delayed calls tagged "GameModeGarage", unsubscribes from the store
 * and clears what the screen created.
 */
using System.Runtime.InteropServices;
using System;
using UnityEngine;
using GameEntities;
using InternalEntities;

public class GameModeGarage : GameModeBase
{
	/// <summary>
	/// All upgrades of the type being browsed, filled by PrepareUpgrade and used to size the
	/// selectedUpgrade range.
	/// </summary>
	private UpgradeInfo[] upgrades;
	/// <summary>
	/// Upgrades of the current type this truck has unlocked; PurchaseUpgrade checks it to choose
	/// between equipping a part and showing the buy panel.
	/// </summary>
	private UpgradeInfo[] unlockedUpgrades;
	/// <summary>
	/// Part chosen in PurchaseUpgrade and read by PurchaseDelegate when the buy button is tapped;
	/// PrepareUpgradeButtons sets it to null whenever the orbit view is rebuilt.
	/// </summary>
	private UpgradeInfo tryBuyUpgrade;
	/// <summary>
	/// Upgrade currently attached for the type being browsed; ResetButtons and PreparePartButtons
	/// compare part indexes against it.
	/// </summary>
	private UpgradeInfo attachedInfo;
	/// <summary>
	/// Filled together by UpdateHorsePower; SetFullPowerUpgrade hides the full-power offer once
	/// both values are equal.
	/// </summary>
	private int maxHorsePower;
	private int currentHorsepower;
	
	// Upgrade menu
	private lint selectedUpgrade;
	
	// Buttons
	private TruckUpgradeButton[] buttons;
	/// <summary>
	/// Both arrays are collected from MenuGarage children in TruckLoaded, so they hold the button
	/// components present when the garage UI was created.
	/// </summary>
	private TruckPartButton[] partButtons;
	
	/// <summary>
	/// Created in TruckLoaded; its State (Orbit or Zoom) decides what ResetButtons,
	/// SetFullPowerUpgrade and BackDelegate do.
	/// </summary>
	private CameraRotate cameraRotate;
	
	// Custom Championship
	private ChampionshipInfo championshipInfo;
	
	/// <summary>
	/// Set only by the two constructors that take a truck; when it is null, Open spawns a new
	/// truck.
	/// </summary>
	private CarController truck;
	
	private int currentCash;
	
	/// <summary>
	/// Finalizer that only writes a log line when the garbage collector finalizes this mode.
	/// </summary>
	~GameModeGarage()
	{
		Debug.Log("GameModeGarage Destroyed");
	}
	
	/// <summary>
	/// Clears both the current level and the current championship, so the garage opens with no race
	/// context and Open spawns a new truck.
	/// </summary>
	public GameModeGarage()
	{
		LevelInfo.Current = null;
		ChampionshipInfo.Current = null;
	}
	
	/// <summary>
	/// Sets only the current level; ChampionshipInfo.Current keeps whatever value it had before.
	/// </summary>
	public GameModeGarage(LevelInfo level, CarController truck)
	{
		LevelInfo.Current = level;
		this.truck = truck;
	}
	
	/// <summary>
	/// Keeps the championship in a field as well, so BackDelegate can return to it.
	/// </summary>
	public GameModeGarage(ChampionshipInfo championship, CarController truck)
	{
		ChampionshipInfo.Current = championship;
		this.championshipInfo = championship;
		this.truck = truck;
	}
	
	/// <summary>
	/// Increments the inherited visit counter for each session.
	/// </summary>
	public override void Session()
	{
		sessionVisit++;
	}
	
	public override void Open (GameModeMachine m)
	{
		Jukebox.Volume = 100;
		
		// load
		TruckInfo truckInfo;
		// The profile's truck record is used only when a new truck has to be spawned below.
		Database.Truck(Database.Profile.truck, out truckInfo);
		
		// An existing truck is moved to the garage spot and passed to TruckLoaded with id 0.
		// Otherwise the truck generator builds one at the same pose and calls TruckLoaded when it
		// is ready, so the rest of the setup always runs through that callback.
		if (truck != null) {
            truck.MoveTo(new Vector3(-3f, 1.3f, -1.1f), Quaternion.Euler(0, 180, 0));
            truck.UpdateSuspension();
            TruckLoaded(truck, 0);
		} else {
            Generator.Trucks.Create("player", truckInfo, new Vector3(-3f, 1.3f, -1.1f), Quaternion.Euler(0, 180, 0), TruckLoaded, 0);
		}
	}
	
	/// <summary>
	/// Finishes the screen setup after the truck exists. Order matters here: the camera is created
	/// before it is configured, and PlayerTruck is set before PrepareUpgradeButtons and
	/// UpdateHorsePower, because both read Generator.Trucks.PlayerTruck and SetFullPowerUpgrade
	/// reads cameraRotate.State.
	/// </summary>
	public void TruckLoaded(CarController truck, int id)
	{
        truck.TruckUpgrades.Initialise(true);
        
		// The UI is created under the type tag "GameModeGarage", so Close's ClearAllFromType
		// removes it.
		Generator.UI.CreateImmediate("ui_garage", "GameModeGarage", "ui_garage", null, Vector3.zero, Quaternion.Euler(0, 180, 0));
		
		// These arrays exist only after ui_garage is created on the previous line.
		buttons = MenuGarage.Instance.GetComponentsInChildren<TruckUpgradeButton>();
		partButtons = MenuGarage.Instance.GetComponentsInChildren<TruckPartButton>();
		
		cameraRotate = (CameraRotate)Generator.Cameras.CreateRotate("ui_garage_camera", truck, truck.transform, 10, false);
		Generator.Cameras.EnableCamera("ui_garage_camera");
		
		// Lifts the truck body 0.7 units upward with a bounce-out ease; the two trailing numbers
		// are passed as given.
		AnimatePosition.Do(truck.TruckBody.gameObject, EZAnimation.ANIM_MODE.By, Vector3.up*0.7f, EZAnimation.bounceOut, 0.5f, 1.5f);
		
		MenuGarage.Instance.back.AddInputDelegate(BackDelegate);
		MenuGarage.Instance.buyButton.AddInputDelegate(PurchaseDelegate);
		MenuGarage.Instance.inappButton.AddInputDelegate(InAppPurchaseDelegate);
		
		// adjust wheels
		MenuGarage.Instance.wheels[0].position = truck.Wheels.allWheels[0].originalPositionTransform.position + new Vector3(0,-0.1f,0.1f);
		MenuGarage.Instance.wheels[1].position = truck.Wheels.allWheels[1].originalPositionTransform.position + new Vector3(0,-0.1f,-0.1f);
		MenuGarage.Instance.wheels[2].position = truck.Wheels.allWheels[2].originalPositionTransform.position + new Vector3(0,-0.1f,0.1f);
		MenuGarage.Instance.wheels[3].position = truck.Wheels.allWheels[3].originalPositionTransform.position + new Vector3(0,-0.1f,-0.1f);
		
		// Both the cheat panel and the buy-everything panel start hidden; they are shown later
		// from CheatMenu and InAppPurchase.
		MenuGarage.Instance.cheatMenu.Visibility = false;
		MenuGarage.Instance.buyEverything.Visibility = false;
		
		cameraRotate.LookAtHeight = 0.3f;
		cameraRotate.distance = 4.6f;
		cameraRotate.yMinLimit = -15f;
		cameraRotate.yMaxLimit = 40f;
		cameraRotate.xMinLimit = -20;
		cameraRotate.xMaxLimit = 80;
		cameraRotate.distanceMin = 5;
		cameraRotate.lookAtDamping = 500;
		cameraRotate.moveToDamping = 50;
		cameraRotate.defaultFov = 60;
		cameraRotate.rotateXSpeed = 0.0001f;
		cameraRotate.idealYAngle = 4;
		cameraRotate.xSpeed = 60;
		cameraRotate.ySpeed = 60;
		cameraRotate.slowDownX = 0.3f;
		cameraRotate.slowDownY = 0.3f;
		cameraRotate.fovDamping = 100;
		// The camera starts at angle (0, 4), matching idealYAngle.
		cameraRotate.SetAngle(0, 4);
		
		Generator.Trucks.PlayerTruck = truck;
		cameraRotate.target = Generator.Trucks.PlayerTruck.transform;
		
		PrepareUpgradeButtons();
		
		truck.TruckChassis.ChangeLayer(LayerMask.NameToLayer("Wall"));
		
		// The truck's own wheel objects are switched off. The four garage wheel transforms above
		// were placed at the original wheel positions, 0.1 lower and alternately 0.1 forward and
		// back.
		foreach(Wheel wheel in truck.Wheels.allWheels)
		{
			if (wheel != null) {
				wheel.gameObject.SetActive(false);
			}
		}
		
		UpdateHorsePower(true);
		
		// GetComponentInChildren<Transform>() returns the body's own transform, and iterating a
		// Transform visits only its direct children, so only those children move to the TruckBody1
		// layer.
		foreach(Transform t in truck.TruckBody.GetComponentInChildren<Transform>())
		{
			t.gameObject.layer = LayerMask.NameToLayer("TruckBody1");
		}
		
		gameModeLoaded(2);

		// Both delegate setups go through Delayed under the "GameModeGarage" tag, so
		// Delayed.RemoveAll in Close cancels them if the screen closes first.
		Delayed.Skip(SetUpgradeButtonDelegates, 1, "GameModeGarage");
		Delayed.Skip(SetPartButtonDelegates, 1, "GameModeGarage");
		
		int i = 0;
		// Maps cheat buttons to store products by their order in cheatMenus: the first button gets
		// the 2x reward product and the fifth gets unlock-everything. Any button after the fifth
		// keeps its existing identifier but still receives the InAppPurchase delegate.
		foreach(UICheatButton c in MenuGarage.Instance.cheatMenus)
		{
			if (i == 0)
			{
				c.productIdentifier = (int)Store.PRODUCT_ID.REWARD_MULTIPLIER_TWO;
			}
			else if (i == 1)
			{
				c.productIdentifier = (int)Store.PRODUCT_ID.REWARD_MULTIPLIER_THREE;
			}
			else if (i == 2)
			{
				c.productIdentifier = (int)Store.PRODUCT_ID.UNLOCK_LEVELS;
			}
			else if (i == 3)
			{
				c.productIdentifier = (int)Store.PRODUCT_ID.UNLOCK_TRUCKS;
			}
			else if (i == 4)
			{
				c.productIdentifier = (int)Store.PRODUCT_ID.UNLOCK_EVERYTHING;
			}
			i++;
			
			// Clearing the invoke target leaves InAppPurchase as the button's only handler.
			c.button.scriptWithMethodToInvoke = null;
			c.button.SetInputDelegate(InAppPurchase);
		}
		
		// The cheat menu and the full-power offer stay hidden until the store's product list is
		// available, and OnProductListReceived shows them.
		MenuGarage.Instance.cheats.gameObject.SetActive(false);
		
		// Full upgrade
		int power = 0;
		// The full-upgrade label shows the part horsepower that Database returns for argument 4,
		// which is the same lookup PurchaseInAppUpgrade uses.
		Database.FindPartHorsePower(4, out power);
		MenuGarage.Instance.fullPowerUpgrade.pwr.Text = power.ToString();
		MenuGarage.Instance.fullPowerUpgrade.gameObject.SetActive(false);
		
		// Handles the case where the store list arrived before this screen opened: the handler
		// runs at once, otherwise it runs on the event, which Close unsubscribes from.
		if (Store.IsProductListReceived) {
			OnProductListReceived();
		} else {
			Store.OnProductListReceived += OnProductListReceived;
		}
		
		// Removing before adding keeps a single UpgradeMenu registration.
		MenuGarage.Instance.upgrades.RemoveInputDelegate(UpgradeMenu);
		MenuGarage.Instance.upgrades.AddInputDelegate(UpgradeMenu);
	}
	
	/// <summary>
	/// Tap handler for the full-power button in its INSTALL state; any other pointer event is
	/// ignored.
	/// </summary>
	private void InstallInAppUpgrade(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			InstallInAppUpgrade();
		}
	}
	
	/// <summary>
	/// Attaches every upgrade that Database.Upgrades returns for argument 4 to the profile truck,
	/// passing the truck's purchaseKey. It then reloads the truck's upgrade models, plays a buy
	/// particle at each upgrade's camera target and refreshes the buttons and horsepower.
	/// </summary>
	private void InstallInAppUpgrade()
	{
		UpgradeInfo[] upgrades;
		
		Database.Upgrades(4, out upgrades);
		
		SoundManager.Play("UPGRADE");
		foreach(UpgradeInfo u in upgrades)
		{
			Database.SetAttachedUpgrade(Database.Profile.truck, u,  Generator.Trucks.PlayerTruck.TruckInfo.purchaseKey);
		}
		
		Generator.Trucks.PlayerTruck.TruckUpgrades.LoadUpgrades();
		foreach(TruckUpgrade p in Generator.Trucks.PlayerTruck.TruckUpgrades.upgrades)
		{
			Generator.Objects.CreateImmediate("GameModeGarage", "Objects/buy_particle", null, p.cameraTarget.position, Quaternion.identity, 1.5f);
		}
		
		// Refreshes whichever view is open, so the newly attached parts show as equipped.
		ResetButtons();
		
		UpdateHorsePower(false);
	}
	
	/// <summary>
	/// Rebuilds the button set that matches the camera state. Outside Orbit it uses attachedInfo,
	/// so PrepareUpgrade must already have filled that field.
	/// </summary>
	private void ResetButtons()
	{
		if (cameraRotate.State == CameraRotateState.Orbit) {
			PrepareUpgradeButtons();
		} else {
			// Passing false keeps the part preview models already on the buttons and only updates
			// their texts and states.
			PreparePartButtons((UpgradeType)attachedInfo.type, false);
		}
	}
	
	/// <summary>
	/// Chooses the full-power button's state. It is hidden outside Orbit and hidden once current
	/// horsepower equals the maximum. It shows "INSTALL" when the profile already owns full power,
	/// shows the store price when the truck's purchaseKey matches a store product, and is hidden
	/// otherwise.
	/// </summary>
	private void SetFullPowerUpgrade()
	{
		if (cameraRotate.State != CameraRotateState.Orbit)
		{
			MenuGarage.Instance.fullPowerUpgrade.gameObject.SetActive(false);
			return;
		}
		
		bool has = Database.HasFullPower(Database.Profile.truck);
		
		if (has)
		{
			// its been purchased, let user install
			Debug.Log("--- Has Full Power");
			if (maxHorsePower == currentHorsepower)
			{
				MenuGarage.Instance.fullPowerUpgrade.gameObject.SetActive(false);
			}
			else
			{
				MenuGarage.Instance.fullPowerUpgrade.gameObject.SetActive(true);
				
				Language.Update(MenuGarage.Instance.fullPowerUpgrade.price, "INSTALL");
				// Both handlers are removed before one is added, so the button never carries both
				// the install and the purchase handler at once.
				MenuGarage.Instance.fullPowerUpgrade.button.RemoveInputDelegate(PurchaseInAppUpgrade);
				MenuGarage.Instance.fullPowerUpgrade.button.RemoveInputDelegate(InstallInAppUpgrade);
				MenuGarage.Instance.fullPowerUpgrade.button.AddInputDelegate(InstallInAppUpgrade);
			}
		}
		else
		{
			Debug.Log("--- Does not have Full Power");
			// dont has upgrade, let user purchase from store
			GenericStoreProduct product;
			// The truck's purchaseKey is cast to a product ID; when the store has no such product,
			// the offer is hidden.
			if (Store.GetProductInfo((Store.PRODUCT_ID)Generator.Trucks.PlayerTruck.TruckInfo.purchaseKey, out product))
			{
				Debug.Log("--- Store required");
				MenuGarage.Instance.fullPowerUpgrade.gameObject.SetActive(true);
				
				MenuGarage.Instance.fullPowerUpgrade.price.Text = product.formattedPrice;
				MenuGarage.Instance.fullPowerUpgrade.button.RemoveInputDelegate(InstallInAppUpgrade);
				MenuGarage.Instance.fullPowerUpgrade.button.RemoveInputDelegate(PurchaseInAppUpgrade);
				MenuGarage.Instance.fullPowerUpgrade.button.AddInputDelegate(PurchaseInAppUpgrade);
			}
			else
			{
				MenuGarage.Instance.fullPowerUpgrade.gameObject.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Refreshes every store-driven element. It runs when the product list arrives and again after
	/// each purchase result through InAppPurchased. The full-power object is switched on first, and
	/// SetFullPowerUpgrade may then hide it again.
	/// </summary>
	private void OnProductListReceived()
	{
		MenuGarage.Instance.cheats.gameObject.SetActive(true);
		MenuGarage.Instance.fullPowerUpgrade.gameObject.SetActive(true);
		
		SetFullPowerUpgrade();
		
		GenericStoreProduct product;
		
		if (Store.GetProductInfo(Store.PRODUCT_ID.UNLOCK_EVERYTHING, out product))
		{
			MenuGarage.Instance.buyEverything.inappPrice.Text = product.formattedPrice;
			Language.Update(MenuGarage.Instance.buyEverything.description, "GIVE ME EVERYTHING!");
		}
		
		// Sets each cheat button's label and product identifier from its position, using the same
		// mapping as TruckLoaded.
		int i = 0;
		foreach(UICheatButton c in MenuGarage.Instance.cheatMenus)
		{
			if (i == 0)
			{
				Language.Update(c.description, "2x REWARDS");
			}
			if (i == 1)
			{
				Language.Update(c.description, "3x REWARDS");
			}
			if (i == 2)
			{
				Language.Update(c.description, "UNLOCK LEVELS");
			}
			if (i == 3)
			{
				Language.Update(c.description, "UNLOCK TRUCKS");
			}
			if (i == 4)
			{
				Language.Update(c.description, "GIVE ME EVERYTHING!");
			}
			
			if (i == 0)
			{
				c.productIdentifier = (int)Store.PRODUCT_ID.REWARD_MULTIPLIER_TWO;
			}
			else if (i == 1)
			{
				c.productIdentifier = (int)Store.PRODUCT_ID.REWARD_MULTIPLIER_THREE;
			}
			else if (i == 2)
			{
				c.productIdentifier = (int)Store.PRODUCT_ID.UNLOCK_LEVELS;
			}
			else if (i == 3)
			{
				c.productIdentifier = (int)Store.PRODUCT_ID.UNLOCK_TRUCKS;
			}
			else if (i == 4)
			{
				c.productIdentifier = (int)Store.PRODUCT_ID.UNLOCK_EVERYTHING;
			}
			i++;
			
			// Products the store does not list get their UICheatButton component disabled. For
			// listed products, the button is disabled either when that product is owned ("OWNED")
			// or when unlock-everything is owned ("N/A").
			if (Store.GetProductInfo((Store.PRODUCT_ID)c.productIdentifier, out product))
			{
				c.price.Text = product.formattedPrice;
				
				if (Database.GetIAPAvailable(c.productIdentifier))
				{
					Language.Update(c.price, "OWNED");
					c.button.SetControlState(UIButton.CONTROL_STATE.DISABLED);
				}
				else if (Database.GetIAPAvailable((int)Store.PRODUCT_ID.UNLOCK_EVERYTHING))
				{
					Language.Update(c.price, "N/A");
					c.button.SetControlState(UIButton.CONTROL_STATE.DISABLED);
				}
			}
			else
			{
				c.enabled = false;
			}
		}
		
		// Registers CheatMenu on the cheats control as the tap handler that opens the cheat panel.
		MenuGarage.Instance.cheats.SetInputDelegate(CheatMenu);
	}
	
	/// <summary>
	/// Store callback for cheat-menu purchases. Whatever the result, it closes the info dialog and
	/// refreshes the prices and owned states; only a success plays the upgrade sound.
	/// </summary>
	public void InAppPurchased(Store.StoreResultEnum result, string message, GenericStoreTransaction transaction)
	{
		Generator.UI.CloseInfo();
		
		OnProductListReceived();
		
		// update menu
		if (result == Store.StoreResultEnum.RESULT_SUCCESS)
		{
			SoundManager.Play("UPGRADE");
		}
	}
	
	void InAppPurchase(ref POINTER_INFO ptr)
	{
		// The product is read from the UICheatButton on the tapped object's parent, before the
		// event type is checked.
		int i = ptr.targetObj.gameObject.transform.parent.GetComponent<UICheatButton>().productIdentifier;
		
		Store.PRODUCT_ID p = (Store.PRODUCT_ID)i;
		
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			// Unlock-everything does not buy straight away: it opens the buy-everything panel
			// instead.
			if (p == Store.PRODUCT_ID.UNLOCK_EVERYTHING) {
				MenuGarage.Instance.buyEverything.Visibility = true;
			} else {
				Store.PurchaseProduct(p, InAppPurchased);
			}
		}
	}
	
	/// <summary>
	/// Tap handler for the upgrades tab: it returns to Orbit and shows the main menu with the other
	/// two panels hidden.
	/// </summary>
	void UpgradeMenu(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			OrbitMenu();
			
			MenuGarage.Instance.menu.Visibility = true;
			MenuGarage.Instance.upgradeMenu.Visibility = false;
			MenuGarage.Instance.cheatMenu.Visibility = false;
		}
	}
	
	/// <summary>
	/// Tap handler for the cheats tab: it returns to Orbit and shows only the cheat panel.
	/// </summary>
	void CheatMenu(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			OrbitMenu();
			
			MenuGarage.Instance.upgradeMenu.Visibility = false;
			MenuGarage.Instance.menu.Visibility = false;
			MenuGarage.Instance.cheatMenu.Visibility = true;
		}
	}
	
	/// <summary>
	/// Returns from the zoomed part view to the orbit overview. It reloads the current upgrade's
	/// model, so a part previewed but not bought is replaced, and it restores the chassis to
	/// opaque.
	/// </summary>
	private void OrbitMenu()
	{
		Generator.Trucks.PlayerTruck.TruckUpgrades.LoadUpgrade(Generator.Trucks.PlayerTruck.TruckUpgrades.CurrentUpgrade);
		cameraRotate.LookAtHeight = 0.3f;
		cameraRotate.ChangeMode(CameraRotateState.Orbit, null);
		// Fades the chassis alpha back to 1 over 0.5, reversing the 0.1 fade from PrepareUpgrade.
		Generator.Trucks.PlayerTruck.TruckChassis.AnimateAlpha(1, 0.5f);
		Generator.Trucks.PlayerTruck.TruckChassis.ChangeToOpaque();
		
		MenuGarage.Instance.buyInfo.Visibility = false;
		
		PrepareUpgradeButtons();
		
		SetFullPowerUpgrade();
	}
	
	/// <summary>
	/// Opens the buy panel in its in-app form for the full-power upgrade: the store price is shown
	/// and the in-game cash price is hidden, the in-app button is active and the cash buy button is
	/// not. A rotating "super_0" preview model is shown on the UI3D layer.
	/// </summary>
	void PurchaseInAppUpgrade(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			GenericStoreProduct product;
			// The boolean result is not checked; the product's formattedPrice is read in any case.
			Store.GetProductInfo((Store.PRODUCT_ID)Generator.Trucks.PlayerTruck.TruckInfo.purchaseKey, out product);
			
			SoundManager.Play("TAP");
			MenuGarage.Instance.buyInfo.Visibility = true;
			
			MenuGarage.Instance.buyInfo.inapp.Hide(false);
			MenuGarage.Instance.buyInfo.ingame.Hide(true);
			
			MenuGarage.Instance.buyInfo.inapp.Text = product.formattedPrice;
			Language.Update(MenuGarage.Instance.buyInfo.part, "FULL POWER UPGRADE");
			
			int horsepower = 0;
			Database.FindPartHorsePower(4, out horsepower);
			MenuGarage.Instance.buyInfo.power.Text = horsepower.ToString();
			
			MenuGarage.Instance.buyInfo.inappButton.gameObject.SetActive(true);
			MenuGarage.Instance.buyInfo.buy.gameObject.SetActive(false);
			
			// As for a part, the previous preview model goes before the new one is created.
			UnityEngine.Object.DestroyImmediate(MenuGarage.Instance.buyInfo.loadedObject);
			// The preview's name contains the truck OID and "_super", and it is created under the
			// "upgrade_part" type.
			MenuGarage.Instance.buyInfo.loadedObject = Generator.Objects.CreateImmediate("list_item_" + Generator.Trucks.PlayerTruck.TruckInfo.OID + "_super", "upgrade_part", "Trucks/Upgrades/" + "super_0", MenuGarage.Instance.buyInfo.objectPosition, Vector3.zero, Quaternion.identity);
			MenuGarage.Instance.buyInfo.loadedObject.transform.localScale = Vector3.one*0.7f;
			
			if (MenuGarage.Instance.buyInfo.loadedObject != null)
			{
				RotateObject r = MenuGarage.Instance.buyInfo.loadedObject.AddComponent<RotateObject>();
				r.direction = Vector3.up;
				r.speed = 25;
				
				foreach(Transform t in MenuGarage.Instance.buyInfo.loadedObject.GetComponentsInChildren<Transform>())
				{
					t.gameObject.layer = LayerMask.NameToLayer("UI3D");
				}
			}
		}
	}
	
	/// <summary>
	/// Tap handler for part buttons; the TruckPartButton.index of the tapped object picks the part
	/// from the current type.
	/// </summary>
	private void PurchaseUpgrade(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			SoundManager.Play("TAP");
			// An unlocked part is attached with purchase key 0 and shown on the truck immediately.
			// The part buttons are then refreshed without recreating their preview models.
			if (UpgradeInfo.Contains(unlockedUpgrades, ptr.targetObj.gameObject.GetComponent<TruckPartButton>().index))
			{
				// This truck has bought this upgrade, change it and close menu
				int index = ptr.targetObj.gameObject.GetComponent<TruckPartButton>().index;
				
				Database.Upgrade(attachedInfo.type, index, out tryBuyUpgrade);
				Database.SetAttachedUpgrade(Generator.Trucks.PlayerTruck.TruckInfo.OID, tryBuyUpgrade, 0);
				Generator.Trucks.PlayerTruck.TruckUpgrades.ChangeUpgrade(tryBuyUpgrade);
				PreparePartButtons((UpgradeType)tryBuyUpgrade.type, false);
			}
			else
			{
				// Check whether we can buy it first
				int index = ptr.targetObj.gameObject.GetComponent<TruckPartButton>().index;
				
				// A locked part is loaded into tryBuyUpgrade so that PurchaseDelegate can charge
				// for it when the player confirms.
				Database.Upgrade(attachedInfo.type, index, out tryBuyUpgrade); 
				
				// The previous preview model is destroyed before the new one is created, so the
				// panel shows only one model.
				UnityEngine.Object.DestroyImmediate(MenuGarage.Instance.buyInfo.loadedObject);
				
				MenuGarage.Instance.buyInfo.Visibility = true;
				
				// Shows the in-game cash form of the buy panel, the opposite of
				// PurchaseInAppUpgrade.
				MenuGarage.Instance.buyInfo.inapp.Hide(true);
				MenuGarage.Instance.buyInfo.ingame.Hide(false);
				
				// "c0" formats the cost as currency with no decimals in the current culture, for
				// example 1500 becomes "$1,500" under en-US.
				MenuGarage.Instance.buyInfo.ingame.Text = tryBuyUpgrade.cost.ToString("c0");
				Language.Update(MenuGarage.Instance.buyInfo.part, tryBuyUpgrade.displayName);
				
				MenuGarage.Instance.buyInfo.loadedObject = Generator.Objects.CreateImmediate("list_item_" + Generator.Trucks.PlayerTruck.TruckInfo.OID + "_" + tryBuyUpgrade.type + "_" + tryBuyUpgrade.OID, "upgrade_part", "Trucks/Upgrades/" + tryBuyUpgrade.PrefabIcon, MenuGarage.Instance.buyInfo.objectPosition, Vector3.up*0.1f, Quaternion.identity);
				MenuGarage.Instance.buyInfo.loadedObject.transform.localScale = Vector3.one*1.5f;
				
				MenuGarage.Instance.buyInfo.inappButton.gameObject.SetActive(false);
				MenuGarage.Instance.buyInfo.buy.gameObject.SetActive(true);
				
				MenuGarage.Instance.buyInfo.power.Text = tryBuyUpgrade.horsepower.ToString();
				
				if (MenuGarage.Instance.buyInfo.loadedObject != null)
				{
					RotateObject r = MenuGarage.Instance.buyInfo.loadedObject.AddComponent<RotateObject>();
					r.direction = Vector3.up;
					r.speed = 25;
					
					foreach(Transform t in MenuGarage.Instance.buyInfo.loadedObject.GetComponentsInChildren<Transform>())
					{
						t.gameObject.layer = LayerMask.NameToLayer("UI3D");
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Handles back on RELEASE or TAP. In Orbit it leaves the garage: it resumes an unfinished
	/// championship if Database has one, otherwise starts the championship fresh, and with no
	/// championship it returns to the main menu with the truck's OID. In Zoom it only returns to
	/// Orbit.
	/// </summary>
	private void BackDelegate(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE || ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			SoundManager.Play("TAP");
			if (cameraRotate.State == CameraRotateState.Orbit)
			{
				if (championshipInfo != null) {
					ChampionshipResults c;
					if (Database.FindUnfinishedChampionship(championshipInfo.OID, out c)) {
						GameModeMachine.Instance.Mode = new GameModeChampionship(championshipInfo, c);
					} else {
						GameModeMachine.Instance.Mode = new GameModeChampionship(championshipInfo);
					}
				} else {
					GameModeMachine.Instance.Mode = new GameModeMainMenu(Generator.Trucks.PlayerTruck.TruckInfo.OID);
				}
			}
			else
			{
				OrbitMenu();
				
				MenuGarage.Instance.menu.Visibility = true;
				MenuGarage.Instance.upgradeMenu.Visibility = false;
			}
		}
	}
	
	/// <summary>
	/// Reads the truck's current horsepower and its maximum, then updates the progress bar and the
	/// power number, and finally the full-power offer that depends on both.
	/// </summary>
	private void UpdateHorsePower(bool initial)
	{
		Database.FindTruckHorsePower(Generator.Trucks.PlayerTruck.TruckInfo, out currentHorsepower);
		// The maximum comes from the same lookup with the extra argument 4.
		Database.FindTruckHorsePower(Generator.Trucks.PlayerTruck.TruckInfo, 4, out maxHorsePower);
		
		// The cast to float avoids integer division; for example 300 current over 400 maximum
		// gives 0.75. A maximum of 0 gives Infinity or NaN rather than an exception.
		MenuGarage.Instance.horsepowerProgress.Value = (float)currentHorsepower / maxHorsePower;
		
		// On the first call the number is set with SetNumber; later calls assign Number instead.
		if (initial) {
			MenuGarage.Instance.power.SetNumber(currentHorsepower);
		} else {
			MenuGarage.Instance.power.Number = currentHorsepower;
		}
		
		SetFullPowerUpgrade();
	}
	
	/// <summary>
	/// Switches to the zoomed view of one upgrade type and sets each part button's text, price and
	/// clickable state. With replaceLoadedObjects true, all "upgrade_list" objects are cleared and
	/// a rotating preview is recreated for every button.
	/// </summary>
	private void PreparePartButtons(UpgradeType type, bool replaceLoadedObjects)
	{
		cameraRotate.LookAtHeight = 0.0f;
		cameraRotate.ChangeMode(CameraRotateState.Zoom, Generator.Trucks.PlayerTruck.TruckUpgrades.CurrentUpgrade);
		// Unlocked parts are looked up for the truck's current upgrade type, while the attached
		// part and the list use the type argument; callers pass the type that PrepareUpgrade has
		// just made current.
		Database.FindUnlockedUpgrades(Generator.Trucks.PlayerTruck.TruckUpgrades.CurrentUpgrade.upgradeType, Generator.Trucks.PlayerTruck.TruckInfo, out unlockedUpgrades);
		
		Database.FindAttachedUpgrade(type, Generator.Trucks.PlayerTruck.TruckInfo, out attachedInfo);
		
		UpgradeInfo[] upgrades;
		UpgradeInfo highestAttached;
		
		Database.FindHighestAttachedUpgrade((int)type, Database.Profile.truck, out highestAttached);
		Database.Upgrades(type, out upgrades);
		
		if (replaceLoadedObjects)
		{
			Generator.Objects.ClearAllFromType("upgrade_list");
			Generator.UI.ClearAllFromType("upgrade_list");
		}
		
		UpdateHorsePower(false);
		
		// The i-th part button shows the i-th upgrade, so upgrades must have at least as many
		// entries as partButtons.
		int i = 0;
		foreach(TruckPartButton b in partButtons)
		{
			UpgradeInfo u = upgrades[i++]; // get upgrade for this button
			
			if (replaceLoadedObjects)
			{
				if (b.loadedObject != null) {
					UnityEngine.Object.Destroy(b.loadedObject);
				}
				
				GameObject o = Generator.Objects.CreateImmediate("list_item_" + Generator.Trucks.PlayerTruck.TruckInfo.OID + "_" + u.type + "_" + u.OID, "upgrade_list", "Trucks/Upgrades/" + u.PrefabIcon, b.upgradePosition, Vector3.zero, Quaternion.identity);
				o.layer = LayerMask.NameToLayer("UI3D");
				o.transform.localScale = Vector3.one*b.upgradeScale;
				
				// layer everything in it on UI3D
				foreach(Transform t in o.GetComponentsInChildren<Transform>())
				{
					t.gameObject.layer = LayerMask.NameToLayer("UI3D");
				}
				
				// The preview model's Collider is destroyed, and it spins around the up axis at
				// speed 25.
				UnityEngine.Object.Destroy(o.GetComponent<Collider>());
				
				RotateObject r = o.AddComponent<RotateObject>();
				r.direction = Vector3.up;
				r.speed = 25;
				
				b.loadedObject = o;
			}
			
			b.upgradeText.Text = u.horsepower.ToString();
			b.cashText.Text = u.cost.ToString("c0");
			
			// The equipped part shows "EQUIPPED" and its button is disabled, so tapping it does
			// nothing.
			if (attachedInfo.index == u.index)
			{
				b.cashText.Hide(false);
				
				b.button.Start();
				b.GetComponentInChildren<Collider>().enabled = true;
				b.button.SetControlState(UIButton.CONTROL_STATE.DISABLED);
				Language.Update(b.cashText, "EQUIPPED");
			}
			else if (unlockedUpgrades.Contains(u))
			{
				// An unlocked part that is not equipped stays tappable with its price hidden.
				b.cashText.Hide(true);

				b.button.Start();
				b.GetComponentInChildren<Collider>().enabled = true;
				b.button.SetControlState(UIButton.CONTROL_STATE.NORMAL);
			}
			else if (u.index < attachedInfo.index + 2)
			{
				// A locked part is buyable, with its price shown, only when its index is below the
				// attached index plus 2. For example, with index 1 attached, index 2 is offered
				// and index 3 is not.
				b.cashText.Hide(false);
				
				b.button.Start();
				b.GetComponentInChildren<Collider>().enabled = true;
				b.button.SetControlState(UIButton.CONTROL_STATE.NORMAL);
			}
			else
			{
				// Parts further ahead keep a normal-looking button but have their collider
				// disabled, so they cannot be tapped.
				b.cashText.Hide(true);
				
				b.button.Start();
				b.GetComponentInChildren<Collider>().enabled = false;
				b.button.SetControlState(UIButton.CONTROL_STATE.NORMAL);
			}
		}
		
		UpdateHorsePower(false);
		
		// Part delegates are re-registered after 0.3 under the screen's tag.
		Delayed.Add(SetPartButtonDelegates, 0.3f, "GameModeGarage");
	}
	
	/// <summary>
	/// Removing each delegate before adding it keeps one registration per button when these setups
	/// run more than once.
	/// </summary>
	private void SetUpgradeButtonDelegates()
	{
		foreach(TruckUpgradeButton b in buttons)
		{
			b.button.RemoveInputDelegate(UpgradeInput);
			b.button.AddInputDelegate(UpgradeInput);
		}
	}
	
	private void SetPartButtonDelegates()
	{
		foreach(TruckPartButton b in partButtons)
		{
			b.button.RemoveInputDelegate(PurchaseUpgrade);
			b.button.AddInputDelegate(PurchaseUpgrade);
		}
	}
	
	/// <summary>
	/// Rebuilds the orbit overview: one rotating preview per upgrade type, showing that type's
	/// attached part and its horsepower. A button whose type has nothing attached has its old model
	/// destroyed and gets no new one.
	/// </summary>
	private void PrepareUpgradeButtons()
	{
		// Clearing the pending purchase means a stale tryBuyUpgrade cannot be bought from the
		// overview.
		tryBuyUpgrade = null;
		
		Generator.Objects.ClearAllFromType("upgrade_list");
		Generator.UI.ClearAllFromType("upgrade_list");
		
		UpdateHorsePower(false);
		
		foreach(TruckUpgradeButton b in buttons)
		{
			if (b.loadedObject != null) {
				UnityEngine.Object.Destroy(b.loadedObject);
			}
			
			UpgradeInfo u;
			if (Database.FindAttachedUpgrade(b.upgradeType, Generator.Trucks.PlayerTruck.TruckInfo, out u))
			{
				GameObject o = Generator.Objects.CreateImmediate("list_item_" + Generator.Trucks.PlayerTruck.TruckInfo.OID + "_" + u.type + "_" + u.OID, "upgrade_list", "Trucks/Upgrades/" + u.PrefabIcon, b.upgradePosition, Vector3.zero, Quaternion.identity);
				o.layer = LayerMask.NameToLayer("UI3D");
				o.transform.localScale = Vector3.one*b.upgradeScale;
				
				// layer everything in it on UI3D
				foreach(Transform t in o.GetComponentsInChildren<Transform>())
				{
					t.gameObject.layer = LayerMask.NameToLayer("UI3D");
				}
				
				UnityEngine.Object.Destroy(o.GetComponent<Collider>());
				
				RotateObject r = o.AddComponent<RotateObject>();
				r.direction = Vector3.up;
				r.speed = 25;
				
				b.loadedObject = o;
				
				b.upgradeText.Text = u.horsepower.ToString();
			}
		}
		
		UpdateHorsePower(false);
	}
	
	/// <summary>
	/// Set by UpgradeInput to the type being browsed; PurchaseDelegate uses its upgradeType to
	/// rebuild the part list after a purchase.
	/// </summary>
	TruckUpgrade truckUpgrade;
	
	/// <summary>
	/// Tap on an upgrade-type button: the type is read from the TruckUpgradeButton on the tapped
	/// object's parent. When the truck has no upgrade slot of that type, nothing happens.
	/// </summary>
	public void UpgradeInput(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			SoundManager.Play("TAP");
			
			if (FindTruckUpgrade(ptr.targetObj.transform.parent.GetComponent<TruckUpgradeButton>().upgradeType, out truckUpgrade))
			{
				PrepareUpgrade(truckUpgrade, false);
			}
		}
	}
	
	/// <summary>
	/// Returns the first of the player truck's upgrade slots with the given type; when none
	/// matches, u is null and the result is false.
	/// </summary>
	private bool FindTruckUpgrade(UpgradeType type, out TruckUpgrade u)
	{
		u = null;
		
		foreach(TruckUpgrade t in Generator.Trucks.PlayerTruck.TruckUpgrades.upgrades)
		{
			if (t.upgradeType == type)
			{
				u = t;
				return true;
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// Puts the attached part for the current type back on the truck, undoing any preview change,
	/// before PrepareUpgrade switches to another type.
	/// </summary>
	private void ResetUpgrade()
	{
		Database.FindAttachedUpgrade(Generator.Trucks.PlayerTruck.TruckUpgrades.CurrentUpgrade.upgradeType, Generator.Trucks.PlayerTruck.TruckInfo, out attachedInfo);
		Generator.Trucks.PlayerTruck.TruckUpgrades.ChangeUpgrade(attachedInfo);
	}
	
	/// <summary>
	/// Enters the zoomed view for one upgrade type. The order matters: the previous type is reset
	/// first, then the new type is made current, then the chassis fades to 0.1 alpha over 0.5 so
	/// the part is visible.
	/// </summary>
	private void PrepareUpgrade(TruckUpgrade g, bool alreadyPurchased)
	{
		ResetUpgrade();
		
		Generator.Trucks.PlayerTruck.TruckUpgrades.ChangeUpgradeType(g);
		
		Generator.Trucks.PlayerTruck.TruckChassis.ChangeToTransparent();
		Generator.Trucks.PlayerTruck.TruckChassis.AnimateAlpha(0.1f, 0.5f);
		
		Database.FindAttachedUpgrade(g.upgradeType, Generator.Trucks.PlayerTruck.TruckInfo, out attachedInfo);
		
		// The menus switch to the upgrade panel only when both the full list and the unlocked list
		// load.
		if (Database.Upgrades(g.upgradeType, out upgrades) && Database.FindUnlockedUpgrades(g.upgradeType, Generator.Trucks.PlayerTruck.TruckInfo, out unlockedUpgrades))
		{
			MenuGarage.Instance.menu.Visibility = false;
			MenuGarage.Instance.upgradeMenu.Visibility = true;
			
			// The selection covers every upgrade index and starts one past the attached part,
			// clamped to the last index. For example, with 4 upgrades and index 2 attached it
			// starts at 3; with index 3 attached it stays at 3.
			selectedUpgrade = new lint(0, upgrades.Length-1);
			selectedUpgrade.Value = Mathf.Clamp(attachedInfo.index+1, 0, upgrades.Length-1);
		}
		
		if (!alreadyPurchased)
		{
			// The only caller passes false, so the part buttons are always rebuilt with fresh
			// preview models.
			PreparePartButtons(g.upgradeType, true);
		}
	}
	
	private void UpgradeLoaded(GameObject o, string name, int index)
	{
	}
	
	/// <summary>
	/// Callback of the "Not enough cash" confirmation. A positive answer buys the store product
	/// named by the truck's purchaseKey, re-read from Database; the buy panel is hidden either way.
	/// </summary>
	private void BuyFullUpgrade(bool answer) {
		if (answer) {
			TruckInfo i;
			Database.Truck(Generator.Trucks.PlayerTruck.TruckInfo.OID, out i);
			Store.PurchaseProduct((Store.PRODUCT_ID)i.purchaseKey, PurchaseResult);
		}
		
		MenuGarage.Instance.buyInfo.Visibility = false;
	}
	
	/// <summary>
	/// Tap on the buy panel's in-app button: it starts the same truck purchaseKey store purchase
	/// without a confirmation, and PurchaseResult installs the upgrade on success.
	/// </summary>
	private void InAppPurchaseDelegate(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			TruckInfo i;
			Database.Truck(Generator.Trucks.PlayerTruck.TruckInfo.OID, out i);
			Store.PurchaseProduct((Store.PRODUCT_ID)i.purchaseKey, PurchaseResult);
			
			MenuGarage.Instance.buyInfo.Visibility = false;
		}
	}
	
	/// <summary>
	/// Tap on the cash buy button. It depends on tryBuyUpgrade having been set by the locked-part
	/// branch of PurchaseUpgrade.
	/// </summary>
	private void PurchaseDelegate(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			// A cost equal to the cash balance is allowed; for example, with 2000 cash and a cost
			// of 1500, 500 remains.
			if (tryBuyUpgrade.cost <= Database.Profile.cash)
			{
				SoundManager.Play("UPGRADE");
				Database.Profile.cash -= tryBuyUpgrade.cost;
                
                Flurry.Purchase(Generator.Trucks.PlayerTruck.TruckInfo.displayName + " - " + tryBuyUpgrade.displayName + " " + tryBuyUpgrade.index, "UPGRADE");
				
                // The particle is placed at the current part model before ChangeUpgrade swaps that
                // model.
                Generator.Objects.CreateImmediate("GameModeGarage", "Objects/buy_particle", null, Generator.Trucks.PlayerTruck.TruckUpgrades.CurrentUpgrade.loadedObject.transform.position, Quaternion.identity, 2.5f);
				// The part is unlocked before it is attached with purchase key 0, and then shown
				// on the truck.
				Database.SetUnlockedUpgrade(Generator.Trucks.PlayerTruck.TruckInfo.OID, tryBuyUpgrade);
				Database.SetAttachedUpgrade(Generator.Trucks.PlayerTruck.TruckInfo.OID, tryBuyUpgrade, 0);
				Generator.Trucks.PlayerTruck.TruckUpgrades.ChangeUpgrade(tryBuyUpgrade);
				MenuGarage.Instance.buyInfo.Visibility = false;
				
				PreparePartButtons(truckUpgrade.upgradeType, true);
			}
			else {
                // The offer to buy the full upgrade appears only when the store allows payments;
                // otherwise an OK-only notice is shown.
                if (Store.AllowPayments)
                {
					Generator.UI.Confirm(BuyFullUpgrade, "Not enough cash", "You need to compete in some events and earn more cash!\n\nOr purchase the Full Upgrade!", "Purchase Full Power", "Cancel");
				}
				else
				{
					Generator.UI.Confirm(null, "Not enough cash", "You need to compete in some events and earn more cash!", "OK");
				}
			}
		}
	}
	
	/// <summary>
	/// Store callback for full-power purchases: it closes the info dialog and installs the upgrade
	/// only on success.
	/// </summary>
	private void PurchaseResult(Store.StoreResultEnum evt, string message, GenericStoreTransaction transaction)
	{
		Generator.UI.CloseInfo();
		
		// update menu
		if (evt == Store.StoreResultEnum.RESULT_SUCCESS)
		{
			InstallInAppUpgrade();
		}
	}
	
	/// <summary>
	/// Undoes the screen. It first cancels all pending delayed calls and the store subscription, so
	/// no callback runs afterwards. It then makes the chassis opaque, removes the camera owned by
	/// the truck, removes objects and UI tagged "GameModeGarage", and clears all trucks.
	/// </summary>
	public override void Close (GameModeMachine m)
	{
		Delayed.RemoveAll("GameModeGarage");
		
		Store.OnProductListReceived -= OnProductListReceived;
		
		Generator.Trucks.PlayerTruck.TruckChassis.ChangeToOpaque();
		Generator.Cameras.ClearAllFromOwner(Generator.Trucks.PlayerTruck);
		Generator.Objects.ClearAllFromType("GameModeGarage");
		Generator.UI.ClearAllFromType("GameModeGarage");
		Generator.Trucks.ClearAll();
	}
	
	/// <summary>
	/// While the buy panel is hidden, releasing Escape acts like a TAP on the back button, so it
	/// leaves the garage from Orbit or returns to Orbit from Zoom.
	/// </summary>
	public override void ManualUpdate (GameModeMachine m)
	{
		if (!MenuGarage.Instance.buyInfo.Visibility)
			if (Input.GetKeyUp(KeyCode.Escape))
		{
			POINTER_INFO ptr = new POINTER_INFO();
			ptr.evt = POINTER_INFO.INPUT_EVENT.TAP;
			BackDelegate(ref ptr);
		}
	}
}
