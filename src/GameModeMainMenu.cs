/*
 * Runs the main menu game mode. It builds the menu UI and an orbiting camera around a target
 * point, loads truck and level lists from the database, and lets the player page through trucks,
 * levels and championships with buttons, arrow keys or swipes. The static state field records
 * which view is showing, and it decides what swipes, Escape and Refresh act on. MenuButton
 * switches views by toggling panels and swapping which paging delegates the shared Next/Prev
 * buttons carry. Truck changes pass through GotoTruck and LoadTruck, which compare against
 * previousValue so a truck is only respawned when the index changes; TruckLoaded then slides the
 * truck into place and saves it to the profile. Open must run before everything else, and Close
 * unhooks the store event and clears what Open generated.
 */
using System;
using UnityEngine;
using InternalEntities;

public class GameModeMainMenu : GameModeBase {
	/// <summary>
	/// Full truck catalogue. Indexes into it come from selectedTruck, and truckListUnlocked is the
	/// subset tested with InfoExtensions.Contains to decide whether a truck is locked.
	/// </summary>
	private InternalEntities.TruckInfo[] truckList;
	private InternalEntities.TruckInfo[] truckListUnlocked;
	/// <summary>
	/// Full level catalogue, indexed by selectedLevel. levelListUnlocked decides locked display and
	/// whether an event may start.
	/// </summary>
	private InternalEntities.LevelInfo[] levelList;
	private InternalEntities.LevelInfo[] levelListUnlocked;
    /// <summary>
    /// Index into truckList. LoadTrucks recreates it with the range 0 to Length-1 on every reload.
    /// </summary>
    private lint selectedTruck;
    /// <summary>
    /// Index into levelList. LoadLevels creates it only when it is null, while LoadIntoLevel always
    /// recreates it.
    /// </summary>
    private lint selectedLevel;
    private LevelDisplay currentDisplayLevel;
    /// <summary>
    /// Point the menu camera orbits and the place trucks spawn beside. Close also uses it as the
    /// owner key when clearing cameras.
    /// </summary>
    private GameObject target;
    /// <summary>
    /// OID of the truck LoadTrucks preselects. Open's later GotoTruck call uses the profile's truck
    /// instead.
    /// </summary>
    private int initialTruckOID;
	public CameraPivotChampionship championshipPivot;
	/// <summary>
	/// Camera pose saved when the championship view opens. In the code shown it is written but
	/// never read back.
	/// </summary>
	public Vector3 cameraRotatePosition;
	public Quaternion cameraRotateRotation;
	private CameraRotate cameraRotate;
	/// <summary>
	/// Time of the last paging step. Trucks, levels and championships all share this one 0.1 s
	/// debounce.
	/// </summary>
	private float lastChange;
	/// <summary>
	/// Time of the last accepted swipe. OnSwipe allows one every 0.5 s.
	/// </summary>
	private float lastSwipe;
	private InputBase currentInput = new InputBase();
	/// <summary>
	/// Index last passed to LoadTruck. A value of -1 matches no real index, so the next LoadTruck
	/// always spawns a truck; Refresh resets it to -1 for that reason.
	/// </summary>
	private int previousValue = -1;
	/// <summary>
	/// These three fields carry data from SelectChampionship to the ResumeChampionship confirm
	/// callback, which runs after the dialog closes.
	/// </summary>
	private GameEntities.ChampionshipResults results;
	private InternalEntities.ChampionshipInfo championship;
	private InternalEntities.TruckInfo oldTruck;
	public string newsContent;
	public string newsTarget;
	public string newsTargetName;
	
    public GameModeMainMenu(int OID) {
        this.initialTruckOID = OID;
    }
    
	/// <summary>
	/// Sets the static current level and championship. Open reads them after loading lists to
	/// decide whether to enter a level directly.
	/// </summary>
	public GameModeMainMenu(int OID, InternalEntities.LevelInfo level, InternalEntities.ChampionshipInfo championship) {
        this.initialTruckOID = OID;
		InternalEntities.LevelInfo.Current = level;
		InternalEntities.ChampionshipInfo.Current = championship;
    }
    
	public GameModeMainMenu(InternalEntities.LevelInfo level, InternalEntities.ChampionshipInfo championship) {
        // No truck is given, so the profile's own OID is stored as the truck to preselect.
        this.initialTruckOID = Database.Profile.OID;
		InternalEntities.LevelInfo.Current = level;
		InternalEntities.ChampionshipInfo.Current = championship;
    }
	
	/// <summary>
	/// Static, so the view state is shared by every instance and keeps its value across mode
	/// changes until code here sets it again.
	/// </summary>
	public static GameModeMainMenu.GameModeMainMenuState state = GameModeMainMenu.GameModeMainMenuState.Truck; 
    
	/// <summary>
	/// Searches the loaded list for the OID and loads the first match. An unknown OID changes
	/// nothing, and LoadTruck skips the spawn if that index is already loaded; no slide animation
	/// or statistics update happens here.
	/// </summary>
	public void Select(int oid) {
        for (int i = 0; i < truckList.Length; i++) {
            if (truckList[i].OID == oid) {
                this.selectedTruck.Value = i;
                LoadTruck(this.selectedTruck.Value);
                break;
            }
        }
    }

    /// <summary>
    /// Handles arrow keys on release only. It always pages trucks whatever view is showing, using
    /// the clamping steps before GotoTruck animates and spawns.
    /// </summary>
    public void InputDelegate(KeyCode key, InputBase.InputEvent evt) {
        if (evt == InputBase.InputEvent.Released && key == KeyCode.RightArrow) {
            this.selectedTruck.NextClamp();
            GotoTruck(this.selectedTruck.Value);
        }
        else if (evt == InputBase.InputEvent.Released && key == KeyCode.LeftArrow) {
            this.selectedTruck.PreviousClamp();
            GotoTruck(this.selectedTruck.Value);
        }
    }
	
	/// <summary>
	/// Runs once through Delayed.Skip at the end of Open. It initialises scoring, updates the
	/// daily-play bookkeeping and reminder notification, and only then wires the menu buttons
	/// through SetDelegates, so paging and menu buttons don't respond before this runs.
	/// </summary>
	public void DelayedOpen() {
		Scoring.Initialize();
        GameVars.Retrieve();
		
		GameEntities.SystemProperty p;
		Database.GetSystemProperty(Database.SystemPropertyEnum.DaysPlayed, out p);

		// Compares whole days between today, rounded to the day, and the stored day. If the stored
		// value is yesterday's rounding the difference is 1 and the main menu content is
		// requested; the same day (0) or two days ago (2) request nothing.
		if ((DateTime.Now.Round(DateTimeExtensions.RoundTo.Day) - DateTime.FromFileTime(p.valLong)).Days == 1) {
			PlayhavenContent.Instance.mainmenu.Request();
		}
		
		GameEntities.SystemProperty n;
		Database.GetSystemProperty(Database.SystemPropertyEnum.CashBonusNotificationId, out n);
		
		// Cancels the previously scheduled reminder before scheduling a new one, so only the
		// newest notification id is kept in the property.
		EtceteraGeneric.CancelNotification(n.valInt);
		
		int id = EtceteraGeneric.ScheduleNotification(86400, "Daily Cash Bonus", "Play MTD today to receive a cash bonus!", "Play MTD for a cash bonus!", "", 0, string.Empty, string.Empty);
		Database.SetSystemProperty(Database.SystemPropertyEnum.CashBonusNotificationId, id);
		
		// Stores today, rounded to the day, so the next launch measures its day gap from here.
		Database.SetSystemProperty(Database.SystemPropertyEnum.DaysPlayed, DateTime.Now.Round(DateTimeExtensions.RoundTo.Day).ToFileTimeUtc());

        SetDelegates();
	}
	
	private void CrackedApp() {
		Application.OpenURL("https://itunes.apple.com/app/monster-truck-destruction/idAPP_STORE_ID?mt=8");
	}

    /// <summary>
    /// Reloads both truck lists and rebuilds selectedTruck for the current length. The loop does
    /// not break, so if several trucks share initialTruckOID the last one wins; with no match the
    /// selection stays at 0.
    /// </summary>
    private void LoadTrucks() {
        Database.Trucks(out truckList);
		Database.FindUnlockedTrucks(out truckListUnlocked);
        
		// Recreated on every reload, so any earlier selection is lost. Callers that must keep a
		// truck capture its OID first and call GotoTruck afterwards.
		selectedTruck = new lint(0, truckList.Length - 1);
        
		for (int i = 0; i < truckList.Length; i++) {
            if (truckList[i].OID == initialTruckOID) {
                selectedTruck.Value = i;
            }
        }
    }

	private void LoadLevels() {
        Database.Levels(out levelList);
		Database.FindUnlockedLevels(out levelListUnlocked);
        
		if (selectedLevel == null)
		{
			// GetUpperBound(0) on a one-dimensional array equals Length-1, giving the same range
			// as the truck index.
			selectedLevel = new lint(0, levelList.GetUpperBound(0));
		}
		
		// FindLevelIndex returns 0 when the profile's level is not in the list, so the first level
		// is shown.
		selectedLevel.Value = FindLevelIndex(Database.Profile.level);
	}
	
	public override void Session() {
		GameModeBase.sessionVisit += 1;
		
	}
	
    public void RemoveAds(ref POINTER_INFO ptr) {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP) {
            Store.PurchaseProduct(Store.PRODUCT_ID.REMOVE_ADS, RemoveAdsResult);
        }
    }
	
	public void RemoveAdsResult(Store.StoreResultEnum result, string message, GenericStoreTransaction transaction) {
		if (result == Store.StoreResultEnum.Success) {
			MainMenu.Instance.removeAds.Visibility = false;
		}
		else if (result == Store.StoreResultEnum.Failed) {
			Generator.UI.Confirm(null, "Failed Transaction", message, "OK");	
		}
    }

	/// <summary>
	/// Open calls this directly if the product list already arrived; otherwise the store event
	/// calls it. Once a player truck exists, it runs a full Refresh when that truck is in-app or
	/// the level view is showing, and otherwise only reloads the truck lists without respawning.
	/// </summary>
	public void ProductListReceived() {
		if (Generator.Trucks.PlayerTruck != null) {
			if (Generator.Trucks.PlayerTruck.TruckInfo.isInApp || state == GameModeMainMenuState.Level) {
				Refresh();
			}
			else {
				LoadTrucks();
			}
		}
		RemoveAdsShow();
	}
	
	/// <summary>
	/// The button's visibility is the negation of GetIAPAvailable for the remove-ads product. The
	/// null check covers calls arriving while no menu instance exists.
	/// </summary>
	public void RemoveAdsShow() {
		if (MainMenu.Instance != null) {
			MainMenu.Instance.removeAds.Visibility = !Database.GetIAPAvailable((int)Store.PRODUCT_ID.REMOVE_ADS);
		}
	}

	/// <summary>
	/// Order matters: UI and camera are created before LoadTrucks, and GotoTruck at the end needs
	/// cameraRotate and target to position the first truck.
	/// </summary>
	public override void Open(GameModeMachine m) {    
        SoundManager.Load(SoundGroup.MainMenu);
		Jukebox.Volume = 100f;

		// Both UI pieces are tagged "GameModeMainMenu", so Close's ClearAllFromType removes them.
		Generator.UI.CreateImmediate("ui_main_menu", "GameModeMainMenu", "ui_main_menu", null, UICameraOrtho.Instance.transform.position, Quaternion.identity);
		MainMenu.Instance.Visibility = true;
		
		Generator.UI.CreateImmediate("ui_level", "GameModeMainMenu", "ui_level", null, UICameraOrtho.Instance.transform.position + Settings.Instance.UI.TruckSelectionPosition + new Vector3(-11.33f, -2.0f, 1), Quaternion.identity);
		
        target = new GameObject("TARGET");	
        // The same point TruckLoaded slides each truck to, so a loaded truck rests on the camera's
        // orbit centre.
        target.transform.position = new Vector3(0.8f, -0.3f, -6.4f);
		// The camera orbits target at distance 10, and the settings below fix its field of view,
		// speeds and starting angle.
		cameraRotate = (CameraRotate)Generator.Cameras.CreateRotate("ui_truck_camera", target, target.transform, 10f, false);
        cameraRotate.idealYAngle = 4f;
        cameraRotate.useIdealYAngle = true;
        cameraRotate.defaultFov = 33f;
		cameraRotate.distance = 10f;
		cameraRotate.xSpeed = 45f;
        cameraRotate.ySpeed = 45f;
        cameraRotate.rotateXSpeed = 0.015f;
        cameraRotate.rotateYSpeed = 0f;
        cameraRotate.fovDamping = 100f;
		cameraRotate.blockRotation = true;
		cameraRotate.SetAngle(178, 4);
		
		// Hidden until the product list is known. ProductListReceived calls RemoveAdsShow to set
		// the real visibility.
		MainMenu.Instance.removeAds.Visibility = false;
		
		// Covers a list that arrived before this mode opened; the subscription below covers later
		// arrivals. Close unsubscribes.
		if (Store.IsProductListReceived) {
			ProductListReceived();
		}
		
		Store.OnProductListReceived += ProductListReceived;
		
		championshipPivot = (CameraPivotChampionship)GameObject.FindObjectOfType(typeof(CameraPivotChampionship));
		
		// Parenting the light to the camera with a zero local offset keeps it moving with the
		// orbit.
		MainMenu.Instance.camLight.transform.parent = cameraRotate.transform;
		MainMenu.Instance.camLight.transform.localPosition = Vector3.zero;
		MainMenu.Instance.camLight.transform.localRotation = Quaternion.Euler(78, 0, 0);
			
		Generator.Cameras.EnableCamera("ui_truck_camera");
		MainMenu.Instance.camPerspective = cameraRotate;

		MainMenu.Instance.removeAdsButton.SetInputDelegate(RemoveAds);
		
        MainMenu.Instance.single.Visibility = false;
		MainMenu.Instance.buy.Visibility = false;
		
		MainMenu.Instance.btnExit.AddInputDelegate(ExitDelegate);
		currentInput.AddInputDelegate(InputDelegate);
		currentInput.AddSwipeDelegate(OnSwipe);

        // Lists must exist before LoadIntoLevel, FindTruckIndex and GotoTruck index into them.
        this.LoadTrucks();
        this.LoadLevels();

        // A current level takes precedence over a current championship; with neither set the truck
        // view stays.
        if (InternalEntities.LevelInfo.Current != null)
        {
            this.LoadIntoLevel();
        }
        else if (InternalEntities.ChampionshipInfo.Current != null)
        {
            this.LoadIntoChampionship();
        }

        // On a fresh instance previousValue is -1, so any valid index takes GotoTruck's forward
        // branch.
        this.GotoTruck(FindTruckIndex(Database.Profile.truck));

		Delayed.Skip(DelayedOpen, 2, "GameModeMainMenu");
    }

	/// <summary>
	/// Next/Prev start out paging trucks. MenuButton later removes and re-adds delegates on these
	/// same buttons to switch what they page, and it dispatches every other button by the tapped
	/// object's name.
	/// </summary>
	private void SetDelegates() {
		MainMenu.Instance.btnNext.AddInputDelegate(this.NextTruck); 
        MainMenu.Instance.btnPrev.AddInputDelegate(this.PreviousTruck); 
        
		MainMenu.Instance.btnMainGarage.AddInputDelegate(this.MenuButton); 
        MainMenu.Instance.btnMainSingleEvent.AddInputDelegate(this.MenuButton); 
        MainMenu.Instance.btnMainChampionship.AddInputDelegate(this.MenuButton); 
        MainMenu.Instance.btnEventBack.AddInputDelegate(this.MenuButton); 
		MainMenu.Instance.btnEventDrag.AddInputDelegate(this.MenuButton); 
        MainMenu.Instance.btnEventFreestyle.AddInputDelegate(this.MenuButton); 
        MainMenu.Instance.btnEventPractice.AddInputDelegate(this.MenuButton); 
        
		MainMenu.Instance.btnInfo.AddInputDelegate(this.MenuButton); 
		MainMenu.Instance.btnLeaderboard.AddInputDelegate(this.MenuButton); 
		MainMenu.Instance.btnAchievements.AddInputDelegate(this.MenuButton); 
		MainMenu.Instance.btnBuyBack.AddInputDelegate(this.BuyBackDelegate);
		
		MainMenu.Instance.btnChampionshipBack.AddInputDelegate(this.MenuButton); 
		MainMenu.Instance.btnChampionshipSelect.AddInputDelegate(this.SelectChampionship);
		
		MainMenu.Instance.btnNews.AddInputDelegate(this.MenuButton);
		MainMenu.Instance.btnMainOptions.AddInputDelegate(this.MenuButton); 
	}
	
    /// <summary>
    /// Rebuilds the level index, points it at the current level, and shows its statistics.
    /// LoadDisplayLevel also writes that level into the profile.
    /// </summary>
    public void LoadIntoLevel() {
        this.selectedLevel = new lint(0, this.levelList.Length - 1);
        for (int i = 0; i < levelList.Length; i++) {
            if (levelList[i].OID == InternalEntities.LevelInfo.Current.OID) {
                selectedLevel.Value = i;
            }
        }
		MainMenu.Instance.single.Visibility = false;
		// The truck view is the one shown, so its state is restored with it.
		state = GameModeMainMenuState.Truck;
        this.LoadDisplayLevel();
    }
	
	public void LoadIntoChampionship() {
	
	}

	
	public void NextTruck(ref POINTER_INFO ptr) {
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP) {
			this.GotoNextTruck();
		}
	}
	
	
	private int sign = 0;
	
	/// <summary>
	/// Ignored if the last paging step was under 0.1 s ago; for example, taps at 1.00 s and 1.05 s
	/// give one step. The new name and stats show at once, the old truck slides left by 10 units,
	/// and the new truck spawns 0.5 s later.
	/// </summary>
	private void GotoNextTruck() {
		if (GameModeMachine.time - this.lastChange > 0.1f) {
			// LoadTruck spawns at target plus right times sign times 10, so 1 places the new truck
			// on the right, opposite the outgoing slide.
			this.sign = 1;
			SoundManager.Play("TAP");
			this.selectedTruck.Next();
			
			this.LoadTruckStatistics();
			
			AnimatePosition.Do(Generator.Trucks.PlayerTruck.transform.parent.gameObject, EZAnimation.ANIM_MODE.To, (Generator.Trucks.PlayerTruck.transform.parent.position + -cameraRotate.transform.right * 10f), EZAnimation.linear, 0.25f, 0f, null, null);
			
			// Drops any load still pending, so rapid taps spawn only the truck finally selected.
			Delayed.RemoveAll(this.LoadTruck);
			Delayed.Add(this.LoadTruck, this.selectedTruck.Value, 0.5f, "GameModeMainMenu");
			
			this.lastChange = GameModeMachine.time;
		}
	}
	
	
	public void PreviousTruck(ref POINTER_INFO ptr) {
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP) {
			this.GotoPreviousTruck();
		}
	}
	
	
	/// <summary>
	/// Mirror of GotoNextTruck: sign -1 spawns the new truck on the left while the old one slides
	/// right.
	/// </summary>
	public void GotoPreviousTruck() {
		if (GameModeMachine.time - this.lastChange > 0.1f) {
			this.sign = -1;
			SoundManager.Play("TAP");
			this.selectedTruck.Previous();
			
			AnimatePosition.Do(Generator.Trucks.PlayerTruck.transform.parent.gameObject, EZAnimation.ANIM_MODE.To, (Generator.Trucks.PlayerTruck.transform.parent.position + cameraRotate.transform.right * 10f), EZAnimation.linear, 0.25f, 0f, null, null);
			
			this.LoadTruckStatistics();
			
			Delayed.RemoveAll(this.LoadTruck);
			Delayed.Add(this.LoadTruck, this.selectedTruck.Value, 0.5f, "GameModeMainMenu");
	
			this.lastChange = GameModeMachine.time;
		}
	}
	
	/// <summary>
	/// Championship IDs are 1-based, hence selected.Value + 1. At most 16 trophies are set; slots
	/// beyond the recorded events are cleared.
	/// </summary>
	private void SetChampionship() {
		GameEntities.ChampionshipProgress progress;
		// A missing progress record leaves count at 0, so the loop below clears all 16 trophies.
		Database.GetChampionshipProgress(MainMenu.Instance.championship.selected.Value + 1, out progress);
		int count = 0;
		
		if (progress != null) {
			foreach (int r in progress.events) {
				// Events past the sixteenth are skipped. With 20 recorded events, slots 0 to 15
				// are set and the clearing loop does not run.
				if (count < 16) {
					MainMenu.Instance.championship.trophies[count].Set(r);
					count++;
				}
			}
		}
		for (int i = count; i < 16; i++) {
			MainMenu.Instance.championship.trophies[i].Set(0);
		}
	}
	
	/// <summary>
	/// Shares the lastChange debounce, so a truck or level step within 0.1 s also blocks this.
	/// </summary>
	private void GotoNextChampionship() {
		if (GameModeMachine.time - this.lastChange > 0.1f) {
			SoundManager.Play("TAP");
			MainMenu.Instance.championship.Next();
			SetChampionship();
			this.lastChange = GameModeMachine.time;
		}
	}
	
	private void GotoPreviousChampionship() {
		if (GameModeMachine.time - this.lastChange > 0.1f) {
			SoundManager.Play("TAP");
			MainMenu.Instance.championship.Previous();
			SetChampionship();
			this.lastChange = GameModeMachine.time;
		}
	}
	
	public void NextChampionship(ref POINTER_INFO ptr) {
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP) {
			this.GotoNextChampionship();
		}
	}
	
	public void PreviousChampionship(ref POINTER_INFO ptr) {
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP) {
			this.GotoPreviousChampionship();
		}
	}
	
	/// <summary>
	/// Each step goes through LoadDisplayLevel, which saves the newly shown level into the profile.
	/// </summary>
	public void GotoPreviousLevel() {
		if (GameModeMachine.time - this.lastChange > 0.1f) {
			SoundManager.Play("TAP");
			this.selectedLevel.Previous();
			this.LoadDisplayLevel();
			this.lastChange = GameModeMachine.time;
		}
	}
	
	public void GotoNextLevel() {
		if (GameModeMachine.time - this.lastChange > 0.1f) {
			SoundManager.Play("TAP");
			this.selectedLevel.Next();
			this.LoadDisplayLevel();
			this.lastChange = GameModeMachine.time;
		}
	}

	public void NextLevel(ref POINTER_INFO ptr) {
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP) {
			this.GotoNextLevel();
		}
	}
	 
	public void PreviousLevel(ref POINTER_INFO ptr) {
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP) {
			this.GotoPreviousLevel();
		}
	}

	private void EnableCamera(EZAnimation ani) {
		cameraRotate.enabled = true;
	}

    /// <summary>
    /// With an unfinished run, it resumes directly when the run's truck is the profile's truck or
    /// is 0 or less; for any other positive truck it asks the player through ResumeChampionship.
    /// Without an unfinished run, it starts a fresh championship. In every case the current
    /// championship is set afterwards.
    /// </summary>
    private void SelectChampionship(ref POINTER_INFO ptr) {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP) {
            SoundManager.Play("TAP");
            if (Database.FindUnfinishedChampionship(MainMenu.Instance.championship.selected.Value + 1, out results)) {
                if (Database.Championship(MainMenu.Instance.championship.selected.Value + 1, out championship)) {
                    if (results.truck != Database.Profile.truck) {
                        // Loaded before the dialog opens so the confirm callback can switch to it.
                        Database.Truck(results.truck, out oldTruck);
                        if (results.truck > 0) {
                            Generator.UI.Confirm(this.ResumeChampionship, "Resume Championship", "The current championship was entered using a different truck, you can continue using the old truck or start over with your selected truck.", "CONTINUE", "START OVER");
                        }
                        else {
                            GameModeMachine.Instance.Mode = new GameModeChampionship(championship, results);
                        }
                    }
                    else {
                        GameModeMachine.Instance.Mode = new GameModeChampionship(championship, results);
                    }
                }
            }
            else if (Database.Championship(MainMenu.Instance.championship.selected.Value + 1, out championship)) {
                GameModeMachine.Instance.Mode = new GameModeChampionship(championship);
            }
			InternalEntities.ChampionshipInfo.Current = championship;
        }
    }

    /// <summary>
    /// Continue switches the profile to the run's truck and resumes the saved results. Start over
    /// stamps the old run as finished now, stores it so it is no longer found as unfinished, and
    /// starts a new championship.
    /// </summary>
    private void ResumeChampionship(bool answer) {
        if (answer) {
            Database.Profile.truck = oldTruck.OID;
			GameModeMachine.Instance.Mode = new GameModeChampionship(championship, results);
        }
		else {
			results.finished = System.DateTime.Now;
            Database.SIAQODB.StoreObject(results);
            GameModeMachine.Instance.Mode = new GameModeChampionship(championship);
		}
    }

    
	/// <summary>
	/// Only taps count. Running animations are ended first, then the tapped object's name picks the
	/// action. ManualUpdate reuses this by faking taps on the back buttons, so those buttons'
	/// object names must match the case labels.
	/// </summary>
	public void MenuButton(ref POINTER_INFO pointer) { 
		if (pointer.evt == POINTER_INFO.INPUT_EVENT.TAP) {
            SoundManager.Play("TAP");
			EZAnimator.instance.EndAll();
            switch (pointer.targetObj.name) {
				case "options":
					UIOptions.Create();
					break;
				case "news":
					UnityEngine.Object.Destroy(MainMenu.Instance.btnNews.gameObject.GetComponent<ScaleInOut>());
					MainMenu.Instance.btnNews.transform.localScale = Vector3.one;
					UINews.Create();
					break;
				case "info":
					UIInfo.Create();	
                    state = GameModeMainMenuState.Info;
					break;
				case "main_garage":
					// Garage, single event and championship do nothing while the selected truck is
					// locked.
					if (AllowTruckSelection()) {
                        GameModeMachine.Instance.Mode = new GameModeGarage();
					}
					break;
                case "main_single_event":
					if (AllowTruckSelection()) {
						InternalEntities.ChampionshipInfo.Current = null;
						MainMenu.Instance.removeAds.Visibility = false;
						MainMenu.Instance.main.Visibility = false;
						MainMenu.Instance.leaderboard.Visibility = false;
						MainMenu.Instance.options.Visibility = false;
						MainMenu.Instance.news.Visibility = false;
						MainMenu.Instance.btnAchievements.Hide(true);
						MainMenu.Instance.btnInfo.Hide(true);
						MainMenu.Instance.btnExit.gameObject.SetActive(false);
						// Each paging delegate is removed before its replacement is added, so
						// Next/Prev page one thing at a time; the back cases reverse the swap.
						MainMenu.Instance.btnNext.RemoveInputDelegate(NextTruck); 
						MainMenu.Instance.btnPrev.RemoveInputDelegate(PreviousTruck); 
						MainMenu.Instance.btnNext.AddInputDelegate(NextLevel); 
						MainMenu.Instance.btnPrev.AddInputDelegate(PreviousLevel);
						MainMenu.Instance.camPerspective.Enabled = false;
						MainMenu.Instance.single.Visibility = true;
						LoadDisplayLevel();
                        state = GameModeMainMenuState.Level;
					}
					break;
                case "championship_back":
                    RemoveAdsShow();
                    MainMenu.Instance.main.Visibility = true;
                    MainMenu.Instance.single.Visibility = false;
                    MainMenu.Instance.championship.Visibility = false;
                    MainMenu.Instance.btnNext.RemoveInputDelegate(NextChampionship);
                    MainMenu.Instance.btnPrev.RemoveInputDelegate(PreviousChampionship);
                    MainMenu.Instance.btnNext.AddInputDelegate(NextTruck);
                    MainMenu.Instance.btnPrev.AddInputDelegate(PreviousTruck);
                    MainMenu.Instance.camPerspective.enabled = true;
                    cameraRotate.enabled = true;
                    cameraRotate.camera.enabled = true;
                    
					state = GameModeMainMenu.GameModeMainMenuState.Truck;
                    break;
                case "main_championship":
					if (AllowTruckSelection()) {
	                    MainMenu.Instance.removeAds.Visibility = false;
	                    MainMenu.Instance.main.Visibility = false;
	                    MainMenu.Instance.championship.Visibility = true;
	                    MainMenu.Instance.btnNext.RemoveInputDelegate(NextTruck); 
	                    MainMenu.Instance.btnPrev.RemoveInputDelegate(PreviousTruck);
	                    MainMenu.Instance.btnNext.AddInputDelegate(NextChampionship); 
	                    MainMenu.Instance.btnPrev.AddInputDelegate(PreviousChampionship); 
	                    // Captures the camera pose before the orbit camera and its view are
	                    // switched off for the championship screen.
	                    cameraRotatePosition = cameraRotate.transform.position;
	                    cameraRotateRotation = cameraRotate.transform.rotation;
	                    cameraRotate.enabled = false;
	                    cameraRotate.camera.enabled = false;
						// Also saves the selected level to the profile as a side effect, then
						// fills the trophy row for the selected championship.
						LoadDisplayLevel();
	                    SetChampionship();
						state = GameModeMainMenu.GameModeMainMenuState.Championship;
					}
                    break;
				case "event_back":
					state = GameModeMainMenu.GameModeMainMenuState.Truck;
					RemoveAdsShow();
					MainMenu.Instance.leaderboard.Visibility = true;
					MainMenu.Instance.main.Visibility = true;
                    MainMenu.Instance.single.Visibility = false;
					MainMenu.Instance.options.Visibility = true;
					MainMenu.Instance.news.Visibility = true;
					MainMenu.Instance.btnAchievements.Hide(false);
					MainMenu.Instance.btnInfo.Hide(false);
					MainMenu.Instance.btnExit.gameObject.SetActive(true);
					MainMenu.Instance.btnNext.RemoveInputDelegate(NextLevel); 
                    MainMenu.Instance.btnPrev.RemoveInputDelegate(PreviousLevel);
					MainMenu.Instance.btnNext.AddInputDelegate(NextTruck); 
                    MainMenu.Instance.btnPrev.AddInputDelegate(PreviousTruck);
					
					cameraRotate.enabled = true;
					cameraRotate.camera.enabled = true;
					break;
                case "event_drag":
					// AllowLevelSelection shows the locked-level dialog itself and returns false,
					// so no event mode starts.
					if (AllowLevelSelection()) {
                        // Event modes receive the level's OID, not its index in levelList.
                        GameModeMachine.Instance.Mode = new GameModeDrag(levelList[selectedLevel.Value].OID, false);
					}
                    break;
                case "event_freestyle":
					if (AllowLevelSelection()) {
                        GameModeMachine.Instance.Mode = new GameModeFreestyle(levelList[selectedLevel.Value].OID, false);
					}
                    break;
                case "event_practice":
					if (AllowLevelSelection()) {
                        GameModeMachine.Instance.Mode = new GameModePractice(levelList[selectedLevel.Value].OID, false);
					}
                    break;
				case "leaderboard":
					Scoring.ShowLeaderboards();
					break;
				case "achievements":
					Scoring.ShowAchievements();
					break;
            }
			// Runs after every tapped button: shown on the truck view only.
			MainMenu.Instance.btnLeaderboard.Hide(state != GameModeMainMenuState.Truck);
			MainMenu.Instance.btnAchievements.Hide(state != GameModeMainMenuState.Truck);
        }
    }

    private void LoadDisplayLevel() {
		this.LoadLevelStatistics();
    }
	
	/// <summary>
	/// Fills the level panel for levelList[selectedLevel.Value]. It loads the screenshot named
	/// after the level's prefab, greys it out when the level is not in the unlocked list, shows
	/// first-place earnings, best freestyle points and best drag time, and finally stores this
	/// level in the profile.
	/// </summary>
	public void LoadLevelStatistics() {
        InternalEntities.ChampionshipInfo championship;
        Database.Championship(levelList[selectedLevel.Value].championship, out championship);
		Language.Update(MainMenu.Instance.level_name, levelList[selectedLevel.Value].levelName);
		MainMenu.Instance.level_display.material.mainTexture = (Texture2D)Resources.Load("Assets/Levels/" + Generator.UI.ScreenshotPath() + "/screenshot_" + levelList[selectedLevel.Value].prefab);
		MainMenu.Instance.ResizeLevelDisplay();
		
		if (InfoExtensions.Contains(levelListUnlocked, levelList[selectedLevel.Value])) {
			MainMenu.Instance.level_display.material.shader = Shader.Find("Simple/Unlit No Fog");
		}
		else {
			MainMenu.Instance.level_display.material.shader = Shader.Find("Simple/Unlit Grayscale No Fog");	
		}
		
		// "c0" formats as currency with no decimals.
		MainMenu.Instance.stat_1st.Text = levelList[selectedLevel.Value].positionEarnings[0].ToString("c0");
		
		GameEntities.FreestyleResult freestyle;

		if (Database.GetFreestyleScore(levelList[selectedLevel.Value].OID, out freestyle)) {
			// "0,0" adds group separators, so 12345 points show as "12,345".
			MainMenu.Instance.stat_points.Text = String.Format("{0:0,0}", freestyle.points);
		}
		else {
			MainMenu.Instance.stat_points.Text = "0";
		}
		
		GameEntities.DragResult drag;

		if (Database.GetDragScore(levelList[selectedLevel.Value].OID, out drag)) {
			MainMenu.Instance.stat_time.Text = TimeHelperS.SSmmmDot(drag.Total);
		}
		else {
			MainMenu.Instance.stat_time.Text = "Not set";
		}
		
		// Saving here means each level shown becomes the profile's level, which LoadLevels later
		// restores.
		Database.Profile.level = levelList[selectedLevel.Value].OID;
		Database.SIAQODB.StoreObject(Database.Profile);
	}
	
    /// <summary>
    /// True only when the selected truck is in the unlocked list.
    /// </summary>
    private bool AllowTruckSelection() {
		return InfoExtensions.Contains(truckListUnlocked, truckList[selectedTruck.Value]);
    }

    /// <summary>
    /// Returns true only for unlocked levels. A locked level shows a dialog, which offers the
    /// unlock purchase when payments are allowed and only OK otherwise, and then returns false.
    /// </summary>
    private bool AllowLevelSelection() {
		if (InfoExtensions.Contains(levelListUnlocked, levelList[selectedLevel.Value])) {
			return true;
		}
		else {
			InternalEntities.ChampionshipInfo championship;
			Database.Championship(levelList[selectedLevel.Value].championship, out championship);
			if (Store.AllowPayments) {
				Generator.UI.Confirm(this.UnlockAllLevels, "Level Locked", "Unlock this level by finishing 1st in the previous level during drag or freestyle.", "Unlock Levels", "Cancel");
			}
			else {
				Generator.UI.Confirm(null, "Level Locked", "Unlock this level by finishing 1st in the previous level during drag or freestyle.", "OK");
			}
		}
		return false;
    }

	private void UnlockAllTrucks(bool result) {
		if (result) {
			Store.PurchaseProduct(Store.PRODUCT_ID.UNLOCK_TRUCKS, UnlockPurchase);
		}
	}

	/// <summary>
	/// Shared result handler for both unlock products. On success, Refresh reloads whichever view
	/// the state says is showing.
	/// </summary>
	private void UnlockPurchase(Store.StoreResultEnum result, string error, GenericStoreTransaction transaction) {
		Generator.UI.CloseInfo();
		if (result == Store.StoreResultEnum.Success) {
			Refresh();
		}
	}

	private void UnlockAllLevels(bool result) {
		if (result) {
			Store.PurchaseProduct(Store.PRODUCT_ID.UNLOCK_LEVELS, UnlockPurchase);
		}
	}

	/// <summary>
	/// Clears the level texture, stops product-list callbacks reaching this closed mode, and
	/// removes cameras, trucks and objects through the owner and type tags used when Open created
	/// them.
	/// </summary>
	public override void Close(GameModeMachine m) {
		MainMenu.Instance.level_display.material.mainTexture = null;
		Store.OnProductListReceived -= ProductListReceived;
		UINews.Cancel();

		Generator.Cameras.ClearAllFromOwner(target);
		Generator.Trucks.ClearAll();
		Generator.Objects.ClearAllFromType("display_level");
		Generator.Objects.ClearAllFromType("GameModeMainMenu");
		Generator.UI.ClearAllFromType("display_level");
		Generator.UI.ClearAllFromType("GameModeMainMenu");
	}

    /// <summary>
    /// The profile's truck OID is read before LoadTrucks resets the selection, then GotoTruck
    /// returns to it so its stats and buy panel refresh.
    /// </summary>
    private void PurchasedTruck(Store.StoreResultEnum evt, string message, GenericStoreTransaction transaction) {
        Generator.UI.CloseInfo();
        if (evt == Store.StoreResultEnum.Success) {
			int oid = Database.Profile.truck;
            LoadTrucks();
			GotoTruck(FindTruckIndex(oid));
        }
    }

    public void InAppPurchaseTruck(ref POINTER_INFO ptr) {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP) {
            SoundManager.Play("TAP");
			if (Store.AllowPayments) {
                // The truck's purchaseKey is cast straight to a store product id.
                Store.PurchaseProduct((Store.PRODUCT_ID)Generator.Trucks.PlayerTruck.TruckInfo.purchaseKey, PurchasedTruck);
			}
			else {
				Generator.UI.Confirm(null, "Parental Control", "Your current parental control settings do not allow you to make in app purchases", "OK");
			}
        }
    }
	
	/// <summary>
	/// In the truck view it resets previousValue to -1 so GotoTruck's LoadTruck respawns the
	/// profile's truck even at the same index. In the level view it reloads the lists and redraws;
	/// other views do nothing.
	/// </summary>
	public override void Refresh() {
        if (state == GameModeMainMenuState.Truck) {
            LoadTrucks();
			previousValue = -1;
			GotoTruck(FindTruckIndex(Database.Profile.truck));
        }
        else if (state == GameModeMainMenuState.Level) {
			LoadLevels();
			LoadDisplayLevel();
        }
    }

    public void ConfirmPurchaseTruck(bool confirmed) {
        if (confirmed) {
            // Cost is taken from cash and the truck unlocked before the lists are reloaded.
            Database.Profile.cash -= truckList[selectedTruck.Value].cost;
            Database.SetUnlockedTruck(truckList[selectedTruck.Value].OID);
            Generator.Trucks.PlayerTruck.purchaseRope.gameObject.SetActive(false);
			// OID is captured first because LoadTrucks rebuilds selectedTruck; GotoTruck then
			// restores it, so the name logged below is the purchased truck's.
			int oid = truckList[selectedTruck.Value].OID;
            LoadTrucks();
			GotoTruck(FindTruckIndex(oid));
			
			Flurry.Purchase(truckList[selectedTruck.Value].displayName, "TRUCK");
        }
    }

    private void OnSwipe(SwipeInfo sw) {
        // A swipe counts only if 0.5 s have passed since the last one, its speed is over 500, and
        // no overlay menu is active. A leftward swipe (negative x) goes to the next item and any
        // other to the previous; the timestamp updates even in views with no paging.
        if (GameModeMachine.time - this.lastSwipe > 0.5f && sw.speed > 500f && !Menu.IsActive("ui_info") && !Menu.IsActive("ui_options") && !Menu.IsActive("ui_news") && !Menu.IsActive("ui_confirm") && !Menu.IsActive("ui_sound") && !Menu.IsActive("ui_controls")) {
            if (GameModeMainMenu.state == GameModeMainMenu.GameModeMainMenuState.Truck) {
                if (sw.direction.x < 0f) {
                    this.GotoNextTruck();
                }
                else {
                    this.GotoPreviousTruck();
                }
            }
            else if (GameModeMainMenu.state == GameModeMainMenu.GameModeMainMenuState.Level) {
                if (sw.direction.x < 0f) {
                    this.GotoNextLevel();
                }
                else {
                    this.GotoPreviousLevel();
                }
            }
            else if (GameModeMainMenu.state == GameModeMainMenu.GameModeMainMenuState.Championship) {
                if (sw.direction.x < 0f) {
                    this.GotoNextChampionship();
                }
                else {
                    this.GotoPreviousChampionship();
                }
            }
            this.lastSwipe = GameModeMachine.time;
        }
    }

    /// <summary>
    /// Cost equal to cash is enough; for example, 5000 cost with 5000 cash opens the purchase
    /// confirm. Otherwise an unlock-all offer appears when payments are allowed, and a plain notice
    /// when they are not.
    /// </summary>
    public void PurchaseTruck(ref POINTER_INFO ptr) {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP) {
            SoundManager.Play("TAP");
            if (truckList[selectedTruck.Value].cost <= Database.Profile.cash) {
                Generator.UI.Confirm(this.ConfirmPurchaseTruck, truckList[selectedTruck.Value].displayName, "Are you sure you want this awesome monster truck?\n\nREMEMBER: There are many trucks to choose from!", "Yes", "Cancel");
            }
			else if (Store.AllowPayments) {
				Generator.UI.Confirm(UnlockAllTrucks, "Not enough cash", "You need to compete in some events and earn more cash!", "Unlock Trucks", "Cancel");
			}
			else {
				Generator.UI.Confirm(null, "Not enough cash", "You need to compete in some events and earn more cash!", "OK");
			}
        }
    }

	/// <summary>
	/// Returns 0 when the OID is absent, so an unknown truck falls back to the first in the list.
	/// </summary>
	public int FindTruckIndex(int OID) {
		for (int i=0; i<truckList.Length; i++) {
			if (truckList[i].OID == OID) {
				return i;
			}
		}
		return 0;
	}
	
	/// <summary>
	/// Same 0 fallback for levels.
	/// </summary>
	public int FindLevelIndex(int OID) {
		for (int i=0; i<levelList.Length; i++) {
			if (levelList[i].OID == OID) {
				return i;
			}
		}
		return 0;
	}

	/// <summary>
	/// An index below the loaded truck's slides the truck out the other way and spawns the new
	/// one from the other side (sign = -1).
	/// </summary>
	public void GotoTruck(int index) {
        // The index is set before the change check, so the stats at the end always describe the
        // requested truck.
        selectedTruck.Value = index;
		if (index != previousValue) {
			// Going back loads at once, while going forward with a truck present waits 0.5 s for
			// the slide. For example, previousValue 3 to index 1 takes this branch, and 1 to 3
			// takes the delayed one.
			if (index < previousValue) {
				sign = -1;
				SoundManager.Play("slide");
				if (Generator.Trucks.PlayerTruck != null) {
					AnimatePosition.Do(Generator.Trucks.PlayerTruck.transform.parent.gameObject, EZAnimation.ANIM_MODE.To, (Generator.Trucks.PlayerTruck.transform.parent.position + this.cameraRotate.transform.right * 10f), EZAnimation.linear, 0.25f, 0f, null, null);
					LoadTruck(index);
				}
				else {
					LoadTruck(index);
				}
			}
			else {
				sign = 1;
				SoundManager.Play("slide");
				if (Generator.Trucks.PlayerTruck != null) {
					AnimatePosition.Do(Generator.Trucks.PlayerTruck.transform.parent.gameObject, EZAnimation.ANIM_MODE.To, (Generator.Trucks.PlayerTruck.transform.parent.position + -this.cameraRotate.transform.right * 10f), EZAnimation.linear, 0.25f, 0f, null, null);
					Delayed.RemoveAll(this.LoadTruck);
					Delayed.Add(this.LoadTruck, index, 0.5f, "GameModeMainMenu");
				}
				else {
					LoadTruck(index);
				}
			}
		}
		// Runs even when the index did not change, refreshing the name and buy panel.
		LoadTruckStatistics();
    }
	
	/// <summary>
	/// Returns to the last truck used, else the last truck purchased, else reloads the current
	/// index; that reload spawns nothing if it equals previousValue.
	/// </summary>
	public void BuyBackDelegate(ref POINTER_INFO ptr) {
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP) {
			SoundManager.Play("TAP");
			TruckInfo ti;
			if (Database.FindLastTruckUsed(out ti)) {
				GotoTruck(FindTruckIndex(ti.OID));
			}
			else if (Database.FindLastTruckPurchased(true, out ti)) {
				GotoTruck(FindTruckIndex(ti.OID));
			}
			else {
				LoadTruck(this.selectedTruck.Value);
			}
		}
	}
    
	/// <summary>
	/// Shows the selected truck's name. A locked truck replaces the main panel with a buy panel,
	/// and the horsepower readout is updated last.
	/// </summary>
	public void LoadTruckStatistics() {
        MainMenu.Instance.truck_name.Text = truckList[selectedTruck.Value].displayName;
        
		if (InfoExtensions.Contains(truckListUnlocked, truckList[selectedTruck.Value])) {
			MainMenu.Instance.buy.Visibility = false;
			MainMenu.Instance.main.Visibility = true;
		}
		else {
			MainMenu.Instance.main.Visibility = false;
			MainMenu.Instance.buy.Visibility = true;
			truckList[selectedTruck.Value].isInApp = false;
			if (truckList[selectedTruck.Value].isInApp) {
				MainMenu.Instance.buy.Set(UITruckBuyButton.TruckBuyButtonType.InApp, truckList[selectedTruck.Value].inappPrice, InAppPurchaseTruck, InAppUnlockTrucks, 0.0f);
			}
			else {
				MainMenu.Instance.buy.Set(UITruckBuyButton.TruckBuyButtonType.Buy, truckList[selectedTruck.Value].cost.ToString("c0"), PurchaseTruck, InAppUnlockTrucks, truckList[selectedTruck.Value].cost);
			}
		}
		UpdateHorsePower();
    }
	
	private void InAppUnlockTrucks(ref POINTER_INFO ptr) {
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP) {
			Store.PurchaseProduct(Store.PRODUCT_ID.UNLOCK_TRUCKS, UnlockPurchase);
		}
	}

    /// <summary>
    /// Bar value is the truck's horsepower over the value looked up with argument 4; for example,
    /// 300 over 400 gives 0.75. The cast makes this a float division, so a zero denominator gives
    /// infinity or NaN rather than an exception.
    /// </summary>
    private void UpdateHorsePower() {
        int maxHorsePower;
		int truckHorsePower;
        Database.FindTruckHorsePower(truckList[selectedTruck.Value], out truckHorsePower);
        Database.FindTruckHorsePower(truckList[selectedTruck.Value], 4, out maxHorsePower);
        MainMenu.Instance.horsePower.Value = (float)truckHorsePower/maxHorsePower;
		MainMenu.Instance.power.SetNumber(truckHorsePower);
    }

    /// <summary>
    /// Callback given to Generator.Trucks.Create. It makes the new truck the player truck and the
    /// profile's truck, hides the purchase rope when the truck is unlocked, and moves the truck to
    /// the rest point: animated over 0.24 s after 0.1 s normally, or placed directly while the
    /// machine is loading.
    /// </summary>
    public void TruckLoaded(CarController truck, int id) {
        Generator.Trucks.PlayerTruck = truck;
        Database.Profile.truck = truck.TruckInfo.OID;
        truck.TruckUpgrades.Initialise(true);
        if (AllowTruckSelection()) {
            truck.purchaseRope.gameObject.SetActive(false);
        }
		if (!GameModeMachine.Loading) {
			AnimatePosition.Do(Generator.Trucks.PlayerTruck.transform.parent.gameObject, EZAnimation.ANIM_MODE.To, new Vector3(0.8f, -0.3f, -6.4f), EZAnimation.linear, 0.24f, 0.1f, null, null);
		}
		else {
			truck.transform.parent.localPosition = new Vector3(0.8f, -0.3f, -6.4f);
			Delayed.Skip(PlayJukebox, 1, "GameModeMainMenu");
		}

		gameModeLoaded(1);
        // Stores only the profile's truck field.
        Database.SIAQODB.StoreObjectPartially(Database.Profile, new string[] {"truck"});
    }
	
	public void PlayJukebox() {
		// Starts the next track only when nothing is playing, so an already running track isn't
		// cut off.
		if (!Jukebox.Instance.IsPlaying) {
			Jukebox.Instance.NextTrack();
		}
	}
    
	/// <summary>
	/// Polls the input object every frame, which is what fires the arrow-key and swipe delegates.
	/// Escape acts as the back button in the championship and level views and asks to quit in the
	/// truck view; the info view ignores it.
	/// </summary>
	public override void ManualUpdate(GameModeMachine m) {
		this.currentInput.ManualUpdate(null);
		if (Input.GetKeyUp(KeyCode.Escape)) {
			if (state == GameModeMainMenuState.Championship) {
				POINTER_INFO p = new POINTER_INFO();
				p.evt = POINTER_INFO.INPUT_EVENT.TAP;
				p.targetObj = MainMenu.Instance.btnChampionshipBack;
				this.MenuButton(ref p);
			}
			else if (state == GameModeMainMenuState.Level) {
				POINTER_INFO p = new POINTER_INFO();
				p.evt = POINTER_INFO.INPUT_EVENT.TAP;
				p.targetObj = MainMenu.Instance.btnEventBack;
				this.MenuButton(ref p);
			}
			else if (state == GameModeMainMenu.GameModeMainMenuState.Truck) {
				Generator.UI.Confirm(Exit, "Exit MTD?", "Do you wish to exit MTD?", "Yes", "No");
			}
		}
    }
	
	private void ExitDelegate(ref POINTER_INFO ptr) {
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP) {
			Generator.UI.Confirm(Exit, "Exit MTD?", "Do you wish to exit MTD?", "Yes", "No");
		}
	}
	
	private void Exit(bool result) {
		if (result) {
			Application.Quit();
		}
	}

	
    /// <summary>
    /// Spawns only when the index differs from previousValue. The old truck is cleared and the new
    /// one is created 10 units to the side of target given by sign (right for 1, left for -1), and
    /// TruckLoaded later slides it in. Unused assets are unloaded and a forced generation-0
    /// collection runs after each swap.
    /// </summary>
    public void LoadTruck(int selectedValue) {
		if (selectedValue != previousValue) {
			Generator.Trucks.ClearAll();
					
	        Generator.Trucks.Create("truck_list_selection_" + selectedValue, truckList[selectedValue], target.transform.position + cameraRotate.transform.right * sign * 10, target.transform.rotation, TruckLoaded, selectedValue);
			
			Resources.UnloadUnusedAssets();
			GC.Collect(0, GCCollectionMode.Forced);
			
			ResourceChecker.Report();
		}
		// Updated even when nothing spawned, so previousValue always holds the last requested
		// index.
		previousValue = selectedValue;
    }
    
	public override void ManualFixedUpdate(GameModeMachine m) { }
	
	/// <summary>
	/// The value stored in the static state field. MenuButton, Escape handling, swipes and Refresh
	/// branch on it.
	/// </summary>
	public enum GameModeMainMenuState {
        Truck,
        Level,
        Championship,
        Info,
        None
    }
}
