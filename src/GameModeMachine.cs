/*
 * Drives the active game mode, a global pause and the per-frame callbacks other code subscribes
 * to, on the one GameModeMachine that Instance finds in the scene. Assigning Mode only queues the
 * next mode, shows a loading screen and starts a three-frame countdown. Update then closes the old
 * mode on one pass and opens the queued one on the next, and the mode's loaded signal starts a
 * frame countdown that hides the loading info. The static Add/Remove helpers subscribe delegates
 * to update, onGui and fixedUpdate, and Pause gates the first and last through AllowUpdate and
 * AllowFixedUpdate. Awake sets up device info, the database and the performance tier, then
 * FinishPerformance hands DelayedStart to Delayed.Skip, which builds shared menus and queues the
 * main menu.
 */
using UnityEngine;
using System;
using GameEntities;

public class GameModeMachine : MonoBehaviour
{
	public delegate void GameModeMachineUpdate();
	
	/// <summary>
	/// Game clock advanced only in FixedUpdate while AllowFixedUpdate is true, so it stops while
	/// paused; the setter lets other code reset it.
	/// </summary>
	private static float currentTime;
	
	public static float time
	{
		get
		{
			return currentTime;
		}
		
		set
		{
			currentTime = value;
		}
	}
	
	private static bool isPaused;
	public static bool IsPaused
	{
		get
		{
			return isPaused;
		}
	}
	/// <summary>
	/// Shorthand that also pauses or resumes EZAnimator animations.
	/// </summary>
	public static void Pause(bool val)
	{
		Pause(val, true);
	}
	/// <summary>
	/// Pausing sets timeScale to 0 and clears both allow flags so subscriber delegates stop.
	/// Unpausing always calls UnpauseAll, whatever pauseAnimations was when pausing.
	/// </summary>
	public static void Pause(bool val, bool pauseAnimations)
	{
		isPaused = val;
		
		if (val)
		{
			if (pauseAnimations)
				EZAnimator.instance.PauseAll();
			
			Time.timeScale = 0.0f;
			
			AllowUpdate = false;
			AllowFixedUpdate = false;
			
			// FindObjectsOfType returns only active loaded objects, so a Pausable that is inactive
			// now is not notified.
			Pausable[] pausables = (Pausable[])FindObjectsOfType(typeof(Pausable));
			foreach (Pausable p in pausables)
			{
				p.OnPause();
			}
		}
		else
		{
			Time.timeScale = 1.0f;
			EZAnimator.instance.UnpauseAll();
			
			AllowUpdate = true;
			AllowFixedUpdate = true;
			
			Pausable[] pausables = (Pausable[])FindObjectsOfType(typeof(Pausable));
			foreach (Pausable p in pausables)
			{
				p.OnUnpause();
			}
		}
	}
	
	#region update storing
	public bool debug;
	
	/// <summary>
	/// mode is the running mode; nextGameMode holds a queued mode until Update swaps it in.
	/// </summary>
	private GameModeBase mode;
	private GameModeBase nextGameMode;
	public GameModeBase NextGameMode
	{
		get
		{
			return nextGameMode;
		}
	}
	
	/// <summary>
	/// Subscriber delegates, invoked from Update, OnGUI and FixedUpdate after the mode's own work.
	/// </summary>
	public GameModeMachineUpdate fixedUpdate;
	public GameModeMachineUpdate update;
	public GameModeMachineUpdate onGui;
	
	#region allow
	/// <summary>
	/// Static, so the flags outlive any instance; Pause sets both together.
	/// </summary>
	private static bool allowUpdate = true;
	public static bool AllowUpdate
	{
		get
		{
			return allowUpdate;
		}
		
		set
		{
			allowUpdate = value;
		}
	}
	private static bool allowFixedUpdate = true;
	public static bool AllowFixedUpdate
	{
		get
		{
			return allowFixedUpdate;
		}
		
		set
		{
			allowFixedUpdate = value;
		}
	}
	#endregion
	
	#endregion
	
	public GameModeBase Mode
	{
		get
		{
			return mode;
		}
		
		// Does not switch modes here. With loadFrames at 3, Update decrements it to 2, 1 and 0 on
		// three frames, closes the old mode on the fourth and opens the new one on the fifth.
		set
		{
			loading = true;
			
			nextGameMode = value;
			
			UICameraOrtho.Instance.camera.clearFlags = CameraClearFlags.Color;
			UICameraOrtho.Instance.camera.backgroundColor = Color.black;
			
			// Only the first mode, with nothing running yet, uses the MenuLoading screen if one
			// exists; later switches show an info message instead.
			if (mode == null && MenuLoading.Instance != null)
			{
				MenuLoading.Instance.Visibility = true;
			}
			else
			{
				Generator.UI.Info("LOADING...");
			}
			
			UIManager.instance.SetMouseTouchPtrListener(null);
			
			loadFrames = 3;
			
			Offers.DeactivateUI();
		}
	}
	
	/// <summary>
	/// Removing before adding keeps a delegate registered once, so repeated calls still run it once
	/// per frame. Nothing happens when no GameModeMachine exists.
	/// </summary>
	public static void AddUpdate(GameModeMachineUpdate del)
	{
		if (Instance != null)
		{
			Instance.update -= del;
			Instance.update += del;
		}
	}
	public static void RemoveUpdate(GameModeMachineUpdate del)
	{
		if (Instance != null)
		{
			Instance.update -= del;
		}
	}
	
	public static void AddGUI(GameModeMachineUpdate del)
	{
		if (Instance != null)
		{
			Instance.onGui -= del;
			Instance.onGui += del;
		}
	}
	public static void RemoveGUI(GameModeMachineUpdate del)
	{
		if (Instance != null)
		{
			Instance.onGui -= del;
		}
	}
	
	public static void AddFixedUpdate(GameModeMachineUpdate del)
	{
		if (Instance != null)
		{
			Instance.fixedUpdate -= del;
			Instance.fixedUpdate += del;
		}
	}
	public static void RemoveFixedUpdate(GameModeMachineUpdate del)
	{
		if (Instance != null)
		{
			Instance.fixedUpdate -= del;
		}
	}
	
	private bool gameModeChanged;
	private int skipFrames;
	private int loadFrames;
	private bool loading;
	/// <summary>
	/// True from a Mode assignment until Update opens the queued mode.
	/// </summary>
	public static bool Loading
	{
		get
		{
			return Instance.loading;
		}
	}
	/// <summary>
	/// Subscribed to each opened mode's gameModeLoaded. With skipFrame 2, Update counts 2 to 1 to 0
	/// and hides the loading info on the third frame after the signal.
	/// </summary>
	private void ModeLoaded(int skipFrame)
	{
		skipFrames = skipFrame;
		gameModeChanged = true;
	}
	
	public bool played;
	
	private static GameModeMachine instance;
	/// <summary>
	/// Found once with FindObjectOfType and cached; stays null while no GameModeMachine is in the
	/// scene.
	/// </summary>
	public static GameModeMachine Instance
	{
		get
		{
			if (instance == null)
			{
				instance = (GameModeMachine)FindObjectOfType(typeof(GameModeMachine));	
			}
			
			return instance;
		}
	}
	
	private void OnEnable()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
	
	private void Awake()
	{
		Bugsnag.UserId = SystemInfo.deviceUniqueIdentifier;
		Bugsnag.AddToTab("device", "id", SystemInfo.deviceUniqueIdentifier.ToString());
		Bugsnag.AddToTab("device", "device", SystemInfo.deviceName.ToString());
		Bugsnag.AddToTab("device", "model", SystemInfo.deviceModel.ToString());
		Bugsnag.AddToTab("device", "graphics name", SystemInfo.graphicsDeviceName.ToString());
		Bugsnag.AddToTab("device", "graphics id", SystemInfo.graphicsDeviceID.ToString());
		Bugsnag.AddToTab("device", "systemMemory", SystemInfo.systemMemorySize.ToString());
		Bugsnag.AddToTab("device", "graphicsMemory", SystemInfo.graphicsMemorySize.ToString());
		Bugsnag.AddToTab("device", "android", SystemInfo.operatingSystem.ToString());
		
		// Any reading other than the two landscape ones falls back to LandscapeLeft.
		if (Input.deviceOrientation == DeviceOrientation.LandscapeLeft)
		{
			Screen.orientation = ScreenOrientation.LandscapeLeft;
		}
		else if (Input.deviceOrientation == DeviceOrientation.LandscapeRight)
		{
			Screen.orientation = ScreenOrientation.LandscapeRight;
		}
		else
		{
			Screen.orientation = ScreenOrientation.LandscapeLeft;
		}
		
		GameObject loading = Generator.UI.CreateImmediate("ui_loading", "Menu", "ui_loading", null, Vector3.zero, Quaternion.identity);
		loading.GetComponent<Menu>().Visibility = true;
		
		Database.Open();
		// Default assets are applied only while the DATABASE_INIT event is absent, and a "Player"
		// profile is created only when none exists.
		if (!Database.ExistSystemEvent("DATABASE_INIT")) DatabaseAssets.Apply();
		if (Database.Profile == null) Database.CreateProfile("Player");
		
		SystemProperty language;
		Database.GetSystemProperty(Database.SystemPropertyEnum.Language, out language);
		
		// The tier is fixed at 60 rather than measured, so SetPerformance picks Android_High.
		Database.SetSystemProperty(Database.SystemPropertyEnum.Performance, 60);
		SetPerformance(60f);
		FinishPerformance();
	}
	
	private void DelayedTest()
	{
	}
	
	public void OnApplicationQuit()
	{
		Offers.CloseSession();
		
		PlayerPrefs.SetString("ERROR_LOG", string.Empty);
		
		// Animators are destroyed before the database is saved, closed and shrunk.
		EZAnimator[] anims = (EZAnimator[])FindObjectsOfType(typeof(EZAnimator));
		foreach(EZAnimator anim in anims)
		{
			Destroy(anim);
		}
		Database.Save();
		Database.Close();
		Database.Shrink();
	}
	
	/// <summary>
	/// The database is saved only when pausing; the activity view is hidden on both pause and
	/// resume.
	/// </summary>
	public void OnApplicationPause(bool pause)
	{
		if (pause)
		{
			PlayerPrefs.SetString("ERROR_LOG", string.Empty);
			
			Database.Save();
		}
		
		EtceteraGeneric.HideActivityView();
	}
	
	private void DelayedStart()
	{
		Application.targetFrameRate = 60;
		
		Store.StoreType store = Store.StoreType.UNITYEDITOR;
		Store.InitaliseStore(store);
		
		SoundManager.instance.Initialise();
		SoundManager.instance.Initialise();
		
		GameObject pause = Generator.UI.CreateImmediate("ui_pause", "Menu", "ui_pause", null, Vector3.zero, Quaternion.identity);
		pause.GetComponent<Menu>().Visibility = false;
		
		// The confirm overlays sit at different depths, -0.95 and -0.9.
		GameObject confirm = Generator.UI.CreateImmediate("ui_confirm", "Menu", "ui_confirm", null, new Vector3(0, 0, -0.95f), Quaternion.identity);
		confirm.GetComponent<Menu>().Visibility = false;
		
		GameObject confirmInfo = Generator.UI.CreateImmediate("ui_confirm_info", "Menu", "ui_confirm_info", null, new Vector3(0, 0, -0.9f), Quaternion.identity);
		confirmInfo.GetComponent<Menu>().Visibility = false;
		
		Flurry.Initialize();
		
		DefaultSettings();
		
		if (Database.Profile == null)
		{
			Debug.Log("Database profile doens't exist.");
		}
		
		Mode = new GameModeMainMenu(Database.Profile.truck);
		
		EtceteraGeneric.CheckForNotifications();
		// 60 * 60 * 24 * 5 gives 432000 seconds.
		int repeat = 60 * 60 * 24 * 5;		// how often should it repeat? (every five days)
		EtceteraGeneric.ScheduleNotification(repeat, "MTD", "Your trucks are hungry, come back to MTD to feed them.", "Come back to MTD", "extraData", 0, "sound", "launchImage");
		
		// Uses the stored "Version" pref, or 1 when it has never been set.
		Database.Update(PlayerPrefs.GetFloat("Version", 1f));
	}
	
	/// <summary>
	/// Vibration stays off unless a stored property turns it on.
	/// </summary>
	private void DefaultSettings()
	{
		SystemProperty p;
		if (Database.GetSystemProperty(Database.SystemPropertyEnum.VibrationEnabled, out p))
		{
			Vibration.vibration = p.valBool;
		}
		else
		{
			Vibration.vibration = false; 
		}
	}
	
	private void LateUpdate()
	{
		if (Input.GetKeyUp(KeyCode.Space))
		{
			DebugList.Textures();
		}
	}
	
	#region testing performance
	private bool testingPerformance;
	private bool testingLoadedTruck;
	private GameObject testingObject1;
	private GameObject testingObject2;
	private Mesh testingMesh;
	private Material testingMaterial;
	
	/// <summary>
	/// The first call records real time and frame count. Once two seconds pass, frames are divided
	/// by elapsed real time: 50 frames over 2.5 seconds gives 20, below 25, so the tier becomes
	/// Android_Low.
	/// </summary>
	private void TestPerformance()
	{
		#region get start time
		if (started == 0f)
		{
			started = Time.realtimeSinceStartup;
			startedFrames = Time.frameCount;
		}
		#endregion
		
		#region count frames
		if (Time.time - started >= 2f)
		{
			frames = Time.frameCount - startedFrames;
			Database.SetSystemProperty(Database.SystemPropertyEnum.Performance, frames / (Time.realtimeSinceStartup - started));
			SetPerformance(frames / (Time.realtimeSinceStartup - started));
			FinishPerformance();
		}
		#endregion
	}
	
	/// <summary>
	/// At 25 or more the tier is Android_High.
	/// </summary>
	private void SetPerformance(float count)
	{
		if (count < 25f)
		{
			TargetPlatform.PlatformExact = TargetPlatformEnum.Android_Low;
		}
		else
		{
			TargetPlatform.PlatformExact = TargetPlatformEnum.Android_High;
		}
	}
	
	#region performance
	private int frames;
	private float started;
	private int startedFrames;
	
	private float difference;

	/// <summary>
	/// Clearing testingPerformance stops the test branch in Update before DelayedStart is handed
	/// on.
	/// </summary>
	private void FinishPerformance()
	{
		if (testingObject1 != null)
		{
			Destroy(testingObject1.gameObject);
		}
		if (testingObject1 != null)
		{
			Destroy(testingObject2.gameObject);
		}
		
		testingPerformance = false;
		Delayed.Skip(DelayedStart, 1, "GameModeMachine");
	}
	#endregion
	
	#endregion
	
	private void Update()
	{
		if (Input.deviceOrientation == DeviceOrientation.LandscapeLeft)
		{
			Screen.orientation = ScreenOrientation.LandscapeLeft;
		}
		else if (Input.deviceOrientation == DeviceOrientation.LandscapeRight)
		{
			Screen.orientation = ScreenOrientation.LandscapeRight;
		}
		
		#region testing performance
		// The first pass loads the Test/Test prefab twice at the High tier; later passes warm
		// shaders and measure until FinishPerformance ends the test.
		if (testingPerformance  && !Application.isLoadingLevel)
		{
			if (!testingLoadedTruck)
			{
				TargetPlatform.PlatformExact = TargetPlatformEnum.Android_High;
				
				UnityEngine.Object reference = Resources.Load("Test/Test");
				testingObject1 = (GameObject)UnityEngine.Object.Instantiate(reference, Vector3.zero, Quaternion.identity);
				testingObject2 = (GameObject)UnityEngine.Object.Instantiate(reference, Vector3.zero, Quaternion.identity);

				testingLoadedTruck = true;
			}
			else
			{
				Shader.WarmupAllShaders();
				
				TestPerformance();
			}
		}
		
		// The running mode updates before any swap, so a mode closed this frame still gets its
		// last update.
		if (mode != null)
		{
			mode.ManualUpdate(this);
			Generator.Global.ManualUpdate();
		}
		
		// A pass with a mode running closes it, stops animations, clears delayed calls and unloads
		// assets, leaving mode null; the next pass opens nextGameMode.
		if (nextGameMode != null && loadFrames == 0)
		{
			if (mode != null)
			{
				mode.gameModeLoaded = null;
				mode.gameModeProgress = null;
				
				mode.Close(this);
				EZAnimator.instance.StopAll();
				Delayed.RemoveAll();
				
				mode = null;
				
				DamageInfoCache.Clear();
				
				Resources.UnloadUnusedAssets();
			}
			else
			{
				UICameraOrtho.Instance.camera.clearFlags = CameraClearFlags.Depth;
				UICameraOrtho.Instance.camera.DoClear();
				
				mode = nextGameMode;
			
				nextGameMode = null;
			
				// Subscribing before Session and Open lets a loaded signal raised during Open
				// reach ModeLoaded.
				mode.gameModeLoaded += ModeLoaded;
				mode.Session();
				
				Bugsnag.Context = Mode.GetType().Name;
				
				mode.Open(this);
				
				Shader.WarmupAllShaders();
				
				// Screenshots are queued only in debug builds that are not Amazon builds.
				if (UnityEngine.Debug.isDebugBuild && !StaticSettings.isAmazon)
				{
					
					Delayed.Add(Bugsnag.Screenshot, 1, "GameModeMachine");
				}
				
				if (MenuLoading.Instance != null)
				{
					Destroy(MenuLoading.Instance.gameObject);
				}
				loading = false;
			}
		}
		else if (loadFrames > 0)
		{
			loadFrames--;
		}
		
		// Counts down the frames ModeLoaded set, then hides the activity view and loading info
		// once.
		if (gameModeChanged)
		{
			if (skipFrames == 0)
			{
				EtceteraGeneric.HideActivityView();
				
				Generator.UI.CloseInfo();
				
				gameModeChanged = false;
			}
			else
			{
				skipFrames--;
			}
		}
		
		// Runs last in the frame and only while allowUpdate is true.
		if (update != null && allowUpdate)
		{
			update();
		}
		#endregion
	}
	
	/// <summary>
	/// Not gated by the allow flags, so GUI subscribers keep drawing while paused.
	/// </summary>
	private void OnGUI()
	{
		if (onGui != null)
		{
			onGui();
		}
	}
	
	private void FixedUpdate()
	{
		#region time tracking
		if (AllowFixedUpdate)
		{
			time += Time.fixedDeltaTime;
		}
		#endregion
		
		// The mode's fixed update runs whatever AllowFixedUpdate says; only the subscriber
		// delegates below are gated.
		if (mode != null)
		{
			mode.ManualFixedUpdate(this);
		}
		
		if (fixedUpdate != null && allowFixedUpdate)
		{
			fixedUpdate();
		}
	}
}
