// The start of the game: it does the host's part of the engine. It sets the data folder, creates
// the objects the start-up scene holds, runs the frame loop and takes typed commands.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Frames run after each command: half a second at 60 frames a second.
	/// </summary>
	const int SettleFrames = 30;

	public static int Main(string[] args)
	{
		string data = Environment.GetEnvironmentVariable("GAME_DATA") ?? Path.Combine(AppContext.BaseDirectory, "Data");
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--data" && i + 1 < args.Length) data = args[++i];
			else if (args[i] == "--debug") Debug.isDebugBuild = true;
		}
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = Culture();
		Directory.CreateDirectory(data);
		Application.streamingAssetsPath = data;
		Application.persistentDataPath = data;
		StartScene();
		Run(SettleFrames);

		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			string rest = words.Length > 1 ? words[1] : string.Empty;
			switch (words[0])
			{
				case "tap":
					IUIObject control = UIManager.FindControl(rest);
					if (control == null) Console.WriteLine("no visible control " + rest);
					else UIManager.instance.Tap(control);
					break;
				case "key":
					KeyCode key;
					if (Enum.TryParse(rest, true, out key)) Input.ReleaseKey(key);
					else Console.WriteLine("no key " + rest);
					break;
				case "drag":
					Drag(rest);
					break;
				case "slide":
					Slide(rest);
					break;
				case "gui":
					GUI.Click(rest);
					break;
				case "pause":
					Engine.Pause(true);
					break;
				case "resume":
					Engine.Pause(false);
					break;
				case "frames":
					int n;
					Run(int.TryParse(rest, out n) ? n : 1);
					continue;
				case "show":
					Show();
					continue;
				case "quit":
					Engine.Quit();
					return 0;
				default:
					Console.WriteLine("commands: tap NAME, key NAME, drag DX DY, slide NAME VALUE, gui LABEL, pause, resume, frames N, show, quit");
					continue;
			}
			Run(SettleFrames);
			if (Application.quitRequested) break;
		}
		Engine.Quit();
		return 0;
	}

	/// <summary>
	/// What the start-up scene holds: the UI camera, the UI manager, the championship camera pivot
	/// and the game mode machine, which starts the game.
	/// </summary>
	public static void StartScene()
	{
		GameObject ui = new GameObject("UICameraOrtho");
		ui.AddComponent<Camera>().orthographic = true;
		ui.AddComponent<UICameraOrtho>();
		new GameObject("UIManager").AddComponent<UIManager>();
		new GameObject("CameraPivotChampionship").AddComponent<CameraPivotChampionship>();
		new GameObject("GameModeMachine").AddComponent<GameModeMachine>();
	}

	static void Run(int frames)
	{
		for (int i = 0; i < frames && !Application.quitRequested; i++) Engine.Frame();
	}

	static CultureInfo Culture()
	{
		try { return CultureInfo.GetCultureInfo("en-US"); }
		catch (CultureNotFoundException) { return CultureInfo.InvariantCulture; }
	}

	/// <summary>
	/// A press on empty space, the mouse held and moved by DX, DY pixels over ten frames, and the
	/// release.
	/// </summary>
	static void Drag(string rest)
	{
		float[] d = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
		const int steps = 10;
		UIManager.instance.Press(null);
		Input.SetMouseButton(0, true);
		Engine.Frame();
		for (int i = 0; i < steps; i++)
		{
			Input.mousePosition += new Vector3(d[0] / steps, d[1] / steps, 0);
			Input.SetAxis("Mouse X", d[0] / steps * 0.1f);
			Input.SetAxis("Mouse Y", d[1] / steps * 0.1f);
			Engine.Frame();
		}
		Input.SetMouseButton(0, false);
		UIManager.instance.Release(null);
	}

	/// <summary>
	/// The visible slider of that name set to VALUE (0 to 1), as dragging its knob does.
	/// </summary>
	static void Slide(string rest)
	{
		string[] words = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		UISlider slider = words.Length == 2 ? UIManager.FindControl(words[0]) as UISlider : null;
		float value;
		if (slider == null) Console.WriteLine("no visible slider " + rest);
		else if (!float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out value)) Console.WriteLine("no value " + words[1]);
		else slider.Value = value;
	}

	/// <summary>
	/// Prints the visible screens with their controls and texts, the GUI's labels and buttons, and
	/// each enabled camera's place.
	/// </summary>
	public static void Show()
	{
		foreach (GameObject root in Engine.Roots) Show(root, 0);
		foreach (string drawn in GUI.Drawn) Console.WriteLine("gui " + drawn);
		foreach (Camera c in (Camera[])UnityEngine.Object.FindObjectsOfType(typeof(Camera)))
		{
			if (!c.enabled) continue;
			Vector3 p = c.transform.position, a = c.transform.eulerAngles;
			Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "camera {0} at ({1:0.##}, {2:0.##}, {3:0.##}) angles ({4:0.#}, {5:0.#}, {6:0.#}) fov {7:0.#}", c.name, p.x, p.y, p.z, a.x, a.y, a.z, c.fieldOfView));
		}
	}

	static void Show(GameObject o, int depth)
	{
		if (!o.activeInHierarchy) return;
		string indent = new string(' ', depth * 2);
		int next = depth;
		if (o.GetComponent<Menu>() != null)
		{
			Console.WriteLine(indent + "menu " + o.name);
			next++;
		}
		ControlBase control = o.GetComponent<ControlBase>();
		if (control != null && !control.IsHidden() && !(control is UISlider) && !(control is UIProgressBar))
		{
			UIButton button = control as UIButton;
			bool disabled = button != null && button.controlState == UIButton.CONTROL_STATE.DISABLED;
			Console.WriteLine(indent + "button " + o.name + (disabled ? " (disabled)" : string.Empty));
		}
		SpriteText text = o.GetComponent<SpriteText>();
		if (text != null && !text.IsHidden() && !string.IsNullOrEmpty(text.Text))
		{
			Console.WriteLine(indent + "text " + o.name + ": " + text.Text.Replace("\n", " "));
		}
		UISlider slider = o.GetComponent<UISlider>();
		if (slider != null) Console.WriteLine(indent + "slider " + o.name + ": " + slider.Value.ToString("0.##", CultureInfo.InvariantCulture));
		UIProgressBar bar = o.GetComponent<UIProgressBar>();
		if (bar != null) Console.WriteLine(indent + "bar " + o.name + ": " + bar.Value.ToString("0.##", CultureInfo.InvariantCulture));
		foreach (Transform child in o.transform) Show(child.gameObject, next);
	}
}
