/*
 * Drives the controls settings screen. It reads steering mode, throttle mode, sensitivity and
 * vibration from the Database system properties and shows them in the highlighted labels and the
 * slider. It writes them back when the player taps. One object holds two sub-menus: menuControls
 * shows the current settings and menuSelect lists control types. The change-type button and the
 * type buttons swap which sub-menu is visible. Each type choice is stored through Database and
 * read back with _Retrieve, so what is highlighted is what was saved. Back saves the slider,
 * passes the modes to the player truck's input controller and returns to UIOptions.
 */
using UnityEngine;

public class UIControls : Menu
{
	#region Components

	[SerializeField]
	Menu menuControls;

	[SerializeField]
	Menu menuSelect;

	[SerializeField]
	UIButton3D back;

	[SerializeField]
	UIButton3D changeType;

	[SerializeField]
	UIButton3D controlsTap;

	[SerializeField]
	UIButton3D controlsJoystick;

	[SerializeField]
	UIButton3D controlsBladepad;

	[SerializeField]
	UIButton3D controlsDual;

	[SerializeField]
	UIButton3D controlsTilt;

	[SerializeField]
	UIButton3D controlsFour;

	[SerializeField]
	UISlider	sensitivity;

	[SerializeField]
	SpriteText[] controlTypeText;

	[SerializeField]
	SpriteText	vibrationOn;

	[SerializeField]
	SpriteText	vibrationOff;

	[SerializeField]
	UIButton3D	vibrationOnButton;

	[SerializeField]
	UIButton3D	vibrationOffButton;

	#endregion 

	/// <summary>
	/// These are working copies of the stored settings, filled from Database by _Retrieve. A
	/// property the Database lacks leaves the previous value in place.
	/// </summary>
	private InputMode steeringMode;
	private InputMode throttleMode;
	private float controlSensitivity;
	private bool vibrationEnabled;

	/// <summary>
	/// The label materials come in pairs: highlightText marks the active choice and normalText
	/// marks every other one.
	/// </summary>
	[SerializeField]
	Material normalText;

	[SerializeField]
	Material highlightText;

	/// <summary>
	/// Create sets this the first time it builds the screen, and later Create calls reuse it
	/// instead of building a second copy.
	/// </summary>
	public static UIControls instance;

	/// <summary>
	/// Passes each text object found under these hierarchy paths, with its default English string,
	/// to Language.Update.
	/// </summary>
	public override void OnUpdateLanguage()
	{
		Language.Update(GetText("ui_controls/controls/back"), "BACK");
		Language.Update(GetText("ui_controls/controls/vibration/on"), "ON");
		Language.Update(GetText("ui_controls/controls/vibration/off"), "OFF");
		Language.Update(GetText("ui_controls/controls/sensitivity"), "SENSITIVTY");
		Language.Update(GetText("ui_controls/controls/steering"), "STEERING / THROTTLE");
		Language.Update(GetText("ui_controls/controls/vibration/title"), "VIBRATION");
		Language.Update(GetText("ui_controls/select/dual/title"), "DUAL JOYSTICKS");
		Language.Update(GetText("ui_controls/select/tap/title"), "TAP STEERING");
		Language.Update(GetText("ui_controls/controls/title"), "CONTROLS");
		Language.Update(GetText("ui_controls/select/tilt/title"), "TILT STEERING");
		Language.Update(GetText("ui_controls/select/title"), "SELECT CONTROL TYPE");
		Language.Update(GetText("ui_controls/select/blade/title"), "BLADE PAD");
		Language.Update(GetText("ui_controls/select/joystick/title"), "JOYSTICK STEERING");
	}

	public override void Start ()
	{
		base.Start();
		// Loads the saved settings into the labels and slider after the base Start has set up the
		// menu.
		_Retrieve();
	}

	public static void Create()
	{
		if (instance == null)
		{
	        instance = Generator.UI.CreateImmediate("ui_controls", "ui_controls", "ui_controls", null, Vector3.zero, Quaternion.identity).GetComponent<UIControls>();
		}

		// Every Create opens on the settings page, never the type picker, even if the screen was
		// last left on the picker.
		instance.Visibility = true;
		instance.menuControls.Visibility = true;
		instance.menuSelect.Visibility = false;
	}

	/// <summary>
	/// Refreshes the UI from Database. It recognises only four steering/throttle pairs, and any
	/// other pair leaves the change-type title and the highlight as they were.
	/// </summary>
	public void _Retrieve()
	{
		Retrieve(ref instance.steeringMode, ref instance.throttleMode, ref instance.controlSensitivity, ref instance.vibrationEnabled);

		// The index passed to SetTextMaterial is a position in controlTypeText, so that array must
		// be ordered tap, joystick, dual, tilt. For example, Joystick steering with Tap throttle
		// shows JOYSTICK and highlights entry 1.
		if (steeringMode == InputMode.Tap && throttleMode == InputMode.Tap)
		{
			changeType.transform.Find("title").GetComponent<SpriteText>().Text = "TAP";
			SetTextMaterial(0);
		}
		else if (steeringMode == InputMode.Joystick && throttleMode == InputMode.Tap)
		{
			changeType.transform.Find("title").GetComponent<SpriteText>().Text = "JOYSTICK";
			SetTextMaterial(1);
		}
		else if (steeringMode == InputMode.Joystick && throttleMode == InputMode.Joystick)
		{
			changeType.transform.Find("title").GetComponent<SpriteText>().Text = "JOYSTICKS";
			SetTextMaterial(2);
		}
		else if (steeringMode == InputMode.Accelerometer && throttleMode == InputMode.Tap)
		{
			changeType.transform.Find("title").GetComponent<SpriteText>().Text = "TILT";
			SetTextMaterial(3);
		}

		if (vibrationEnabled)
		{
			vibrationOn.renderer.material = highlightText;
			vibrationOff.renderer.material = normalText;
		}
		else
		{
			vibrationOn.renderer.material = normalText;
			vibrationOff.renderer.material = highlightText;
		}

		// Also sets the global Vibration switch from the stored flag, so just loading this screen
		// changes vibration behaviour.
		Vibration.vibration = instance.vibrationEnabled;
		sensitivity.Value = controlSensitivity;
	}
	
	/// <summary>
	/// Highlights one entry of controlTypeText by its position. An index outside the array leaves
	/// every entry normal.
	/// </summary>
	public void SetTextMaterial(int highlight)
	{
		int i = 0;
		foreach (SpriteText text in controlTypeText)
		{
			if (i == highlight)
			{
				text.renderer.material = highlightText;
			}
			else
			{
				text.renderer.material = normalText;
			}

			i++;
		}
	}

	/// <summary>
	/// Reads the four settings from Database into the caller's variables. A property that cannot be
	/// found leaves that variable untouched, so callers should pass in sensible defaults.
	/// </summary>
	public static void Retrieve(ref InputMode steeringMode, ref InputMode throttleMode, ref float sensitivity, ref bool vibration)
	{
		GameEntities.SystemProperty prop;

		if (Database.GetSystemProperty(Database.SystemPropertyEnum.SteeringMode, out prop))
		{
			steeringMode = (InputMode)prop.valInt;
		}

		if (Database.GetSystemProperty(Database.SystemPropertyEnum.ThrottleMode, out prop))
		{
			throttleMode = (InputMode)prop.valInt;
		}

		if (Database.GetSystemProperty(Database.SystemPropertyEnum.SteeringSensitivty, out prop))
		{
			sensitivity = prop.valFloat;
		}

		if (Database.GetSystemProperty(Database.SystemPropertyEnum.VibrationEnabled, out prop))
		{
			vibration = prop.valBool;
		}
	}

	#region init

	/// <summary>
	/// All four visible type buttons share one handler, which tells them apart by their GameObject
	/// name.
	/// </summary>
	public override void Awake()
	{
		base.Awake();

		back.SetInputDelegate(InputDelegateBack);
		changeType.SetInputDelegate(InputDelegateSelect);
		
		controlsTap.SetInputDelegate(InputDelegateControls);
		controlsTilt.SetInputDelegate(InputDelegateControls);
		controlsDual.SetInputDelegate(InputDelegateControls);
		controlsJoystick.SetInputDelegate(InputDelegateControls);
		// The blade pad button is hidden, so tap, tilt, dual and joystick are the only choices
		// offered.
		controlsBladepad.gameObject.SetActive(false);

		vibrationOnButton.SetInputDelegate(InputDelegateVibrationOn);
		vibrationOffButton.SetInputDelegate(InputDelegateVibrationOff);
	}

	#endregion

	#region Input Delegates

	/// <summary>
	/// Both vibration handlers also store the current slider value, so a slider change is kept even
	/// if the screen is not left through Back.
	/// </summary>
	private void InputDelegateVibrationOn(ref POINTER_INFO ptr) 
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			SoundManager.Play("TAP");
			Database.SetSystemProperty(Database.SystemPropertyEnum.VibrationEnabled, true);
			Database.SetSystemProperty(Database.SystemPropertyEnum.SteeringSensitivty, sensitivity.Value);
			vibrationEnabled = true;
			vibrationOn.renderer.material = highlightText;
			vibrationOff.renderer.material = normalText;
		}
	}

	private void InputDelegateVibrationOff(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			SoundManager.Play("TAP");
			Database.SetSystemProperty(Database.SystemPropertyEnum.VibrationEnabled, false);
			Database.SetSystemProperty(Database.SystemPropertyEnum.SteeringSensitivty, sensitivity.Value);
			vibrationEnabled = false;
			vibrationOn.renderer.material = normalText;
			vibrationOff.renderer.material = highlightText;
		}
	}

	/// <summary>
	/// The lower-cased object name picks the mode pair, which goes both to UIButtonDrive and to
	/// Database. A name that matches no case changes nothing but still returns to the settings
	/// page.
	/// </summary>
	private void InputDelegateControls(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			SoundManager.Play("TAP");
			
			switch (ptr.targetObj.name.ToLower())
			{
				case "tap": 
					UIButtonDrive.SetControls(InputMode.Tap, InputMode.Tap); 
					Database.SetSystemProperty(Database.SystemPropertyEnum.SteeringMode, (int)InputMode.Tap);
					Database.SetSystemProperty(Database.SystemPropertyEnum.ThrottleMode, (int)InputMode.Tap);
					break;
				case "joystick": 
					UIButtonDrive.SetControls(InputMode.Joystick, InputMode.Tap); 
					Database.SetSystemProperty(Database.SystemPropertyEnum.SteeringMode, (int)InputMode.Joystick);
					Database.SetSystemProperty(Database.SystemPropertyEnum.ThrottleMode, (int)InputMode.Tap);
					break;
				case "dual": 
					UIButtonDrive.SetControls(InputMode.Joystick, InputMode.Joystick); 
					Database.SetSystemProperty(Database.SystemPropertyEnum.SteeringMode, (int)InputMode.Joystick);
					Database.SetSystemProperty(Database.SystemPropertyEnum.ThrottleMode, (int)InputMode.Joystick);
					break;
				case "tilt": 
					UIButtonDrive.SetControls(InputMode.Accelerometer, InputMode.Tap); 
					Database.SetSystemProperty(Database.SystemPropertyEnum.SteeringMode, (int)InputMode.Accelerometer);
					Database.SetSystemProperty(Database.SystemPropertyEnum.ThrottleMode, (int)InputMode.Tap);
					break;
			}

			// Showing the settings page and calling _Retrieve re-reads Database, so the title and
			// highlight show the stored choice.
			menuSelect.Visibility = false;
			menuControls.Visibility = true;
			_Retrieve();
		}
	}

	/// <summary>
	/// Saves the slider first, then refreshes the player truck's steering values. A controller
	/// whose IsBase is false also receives the steering and throttle modes.
	/// </summary>
	private void InputDelegateBack(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
			SoundManager.Play("TAP");
			Database.SetSystemProperty(Database.SystemPropertyEnum.SteeringSensitivty, sensitivity.Value);

			Generator.Trucks.PlayerTruck.GetSteeringValues(true);

			if (!Generator.Trucks.PlayerTruck.inputController.IsBase)
			{
				InputiPhone controller = (InputiPhone)Generator.Trucks.PlayerTruck.inputController;
				controller.SetSteeringMode(steeringMode, throttleMode);
			}

            instance.Visibility = false;
            UIOptions.instance.Visibility = true;
        }
    }

	private void InputDelegateSelect(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			// Opening the picker stores the vibration toggle as it stands.
			Database.SetSystemProperty(Database.SystemPropertyEnum.VibrationEnabled, vibrationEnabled);
			Database.SetSystemProperty(Database.SystemPropertyEnum.SteeringSensitivty, sensitivity.Value);
			// Refreshing before the picker opens keeps the labels in step with what was just
			// stored.
			_Retrieve();
			SoundManager.Play("TAP");
			menuSelect.Visibility = true;
			menuControls.Visibility = false;
		}
	}

	#endregion

    /// <summary>
    /// Releasing Escape while the screen is visible takes the same path as tapping Back.
    /// </summary>
    void Update()
    {
        if (Visibility && Input.GetKeyUp(KeyCode.Escape))
        {
            // A fresh POINTER_INFO marked as TAP is enough, because InputDelegateBack checks only
            // the event type.
            POINTER_INFO selectOption = new POINTER_INFO();
            selectOption.evt = POINTER_INFO.INPUT_EVENT.TAP;
            InputDelegateBack(ref selectOption);
        }
    }
}
