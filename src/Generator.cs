using System;
using System.Collections.Generic;
using UnityEngine;
using InternalEntities;

public delegate void CallBackTruckCreated(CarController truck, int id);

/// <summary>
/// Creates the game's objects from their views and keeps each under the tag of the code that
/// created it (a type name for screens and objects, an owner object for cameras), so a mode tears
/// down what it made by its tag.
/// </summary>
public static class Generator
{
	/// <summary>
	/// The objects created under each tag.
	/// </summary>
	private class Registry
	{
		private Dictionary<object, List<GameObject>> created = new Dictionary<object, List<GameObject>>();
		
		public GameObject Add(object tag, GameObject o)
		{
			List<GameObject> list;
			if (!created.TryGetValue(tag, out list))
			{
				list = new List<GameObject>();
				created[tag] = list;
			}
			list.Add(o);
			return o;
		}
		
		public void Clear(object tag)
		{
			List<GameObject> list;
			if (tag != null && created.TryGetValue(tag, out list))
			{
				list.ForEach(o => UnityEngine.Object.Destroy(o));
				created.Remove(tag);
			}
		}
		
		public GameObject Find(string name)
		{
			foreach (List<GameObject> list in created.Values)
			{
				GameObject o = list.Find(g => g != null && g.name == name);
				if (o != null)
				{
					return o;
				}
			}
			return null;
		}
		
		public IEnumerable<GameObject> All()
		{
			foreach (List<GameObject> list in created.Values)
			{
				foreach (GameObject o in list)
				{
					yield return o;
				}
			}
		}
		
		/// <summary>
		/// Forgets destroyed objects.
		/// </summary>
		public void Prune()
		{
			foreach (List<GameObject> list in created.Values)
			{
				list.RemoveAll(o => o == null);
			}
		}
	}
	
	/// <summary>
	/// Builds the view at path as name, placed at position and rotation, or at them under parent.
	/// </summary>
	private static GameObject Build(string name, string path, Transform parent, Vector3 position, Quaternion rotation)
	{
		UnityEngine.Object view = Resources.Load(path);
		if (view == null)
		{
			throw new ArgumentException("No view at " + path);
		}
		
		GameObject o = (GameObject)UnityEngine.Object.Instantiate(view, position, rotation);
		o.name = name;
		if (parent != null)
		{
			o.transform.parent = parent;
			o.transform.localPosition = position;
			o.transform.localRotation = rotation;
		}
		return o;
	}
	
	public static class UI
	{
		private static Registry registry = new Registry();
		
		public static GameObject CreateImmediate(string name, string type, string path, Transform parent, Vector3 position, Quaternion rotation)
		{
			return registry.Add(type, Build(name, path, parent, position, rotation));
		}
		
		public static void ClearAllFromType(string type)
		{
			registry.Clear(type);
		}
		
		/// <summary>
		/// The folder of the level screenshots for the device's tier.
		/// </summary>
		public static string ScreenshotPath()
		{
			return TargetPlatform.PlatformExact == TargetPlatformEnum.Android_Low ? "Low" : "High";
		}
		
		/// <summary>
		/// Shows a message with no answer, such as "LOADING...", until CloseInfo.
		/// </summary>
		public static void Info(string message)
		{
			Menu info = FindScreen("ui_confirm_info");
			if (info != null)
			{
				info.GetText("ui_confirm_info/message").Text = message;
				info.Visibility = true;
			}
		}
		
		public static void CloseInfo()
		{
			Menu info = FindScreen("ui_confirm_info");
			if (info != null)
			{
				info.Visibility = false;
			}
		}
		
		/// <summary>
		/// Asks a question with two answers; the callback hears true for yes and false for no.
		/// It returns at once, and the answer comes when a button is tapped.
		/// </summary>
		public static void Confirm(Action<bool> callback, string title, string message, string yes, string no)
		{
			Ask(title, message, new string[] { "yes", yes, "no", no }, answer =>
			{
				if (callback != null)
				{
					callback(answer == "yes");
				}
			});
		}
		
		/// <summary>
		/// Tells something with a single button; the callback, if any, runs when it is tapped.
		/// </summary>
		public static void Confirm(Action callback, string title, string message, string ok)
		{
			Ask(title, message, new string[] { "ok", ok }, answer =>
			{
				if (callback != null)
				{
					callback();
				}
			});
		}
		
		/// <summary>
		/// Fills the confirm screen and shows the named buttons (name, label pairs) only.
		/// </summary>
		private static void Ask(string title, string message, string[] buttons, Action<string> answered)
		{
			Menu confirm = FindScreen("ui_confirm");
			confirm.GetText("ui_confirm/title").Text = title;
			confirm.GetText("ui_confirm/message").Text = message;
			foreach (string name in new string[] { "yes", "no", "ok" })
			{
				confirm.transform.Find(name).gameObject.SetActive(false);
			}
			
			for (int i = 0; i < buttons.Length; i += 2)
			{
				string name = buttons[i];
				Transform button = confirm.transform.Find(name);
				button.gameObject.SetActive(true);
				button.Find("label").GetComponent<SpriteText>().Text = buttons[i + 1];
				button.GetComponent<UIButton>().SetInputDelegate(delegate(ref POINTER_INFO ptr)
				{
					if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
					{
						confirm.Visibility = false;
						answered(name);
					}
				});
			}
			confirm.Visibility = true;
		}
		
		private static Menu FindScreen(string name)
		{
			GameObject o = registry.Find(name);
			return o == null ? null : o.GetComponent<Menu>();
		}
	}
	
	public static class Objects
	{
		private static Registry registry = new Registry();
		
		/// <summary>
		/// Creates an object that removes itself after lifetime seconds.
		/// </summary>
		public static void CreateImmediate(string type, string path, Transform parent, Vector3 position, Quaternion rotation, float lifetime)
		{
			GameObject o = registry.Add(type, Build(path, path, parent, position, rotation));
			UnityEngine.Object.Destroy(o, lifetime);
		}
		
		public static GameObject CreateImmediate(string name, string type, string path, Transform parent, Vector3 position, Quaternion rotation)
		{
			return registry.Add(type, Build(name, path, parent, position, rotation));
		}
		
		public static void ClearAllFromType(string type)
		{
			registry.Clear(type);
		}
		
		public static void Prune()
		{
			registry.Prune();
		}
	}
	
	public static class Cameras
	{
		private static Registry registry = new Registry();
		
		/// <summary>
		/// Creates an orbit camera around target at the given distance, kept under owner.
		/// </summary>
		public static CameraBase CreateRotate(string name, object owner, Transform target, float distance, bool autoRotate)
		{
			GameObject o = registry.Add(owner, new GameObject(name));
			o.AddComponent<Camera>();
			CameraRotate camera = o.AddComponent<CameraRotate>();
			camera.target = target;
			camera.distance = distance;
			camera.autoRotate = autoRotate;
			return camera;
		}
		
		/// <summary>
		/// Switches to the named camera and off every other camera created here.
		/// </summary>
		public static void EnableCamera(string name)
		{
			registry.Prune();
			foreach (GameObject o in registry.All())
			{
				o.GetComponent<CameraBase>().Enabled = o.name == name;
			}
		}
		
		public static void ClearAllFromOwner(object owner)
		{
			registry.Clear(owner);
		}
	}
	
	public static class Trucks
	{
		private static Registry registry = new Registry();
		
		public static CarController PlayerTruck { get; set; }
		
		/// <summary>
		/// Builds the truck for info inside a holder object placed at position and rotation, then
		/// hands it to the callback with id.
		/// </summary>
		public static void Create(string name, TruckInfo info, Vector3 position, Quaternion rotation, CallBackTruckCreated callback, int id)
		{
			GameObject holder = registry.Add("trucks", new GameObject(name));
			holder.transform.position = position;
			holder.transform.rotation = rotation;
			
			CarController truck = Build(info.displayName, "Trucks/truck", holder.transform, Vector3.zero, Quaternion.identity).GetComponent<CarController>();
			truck.TruckInfo = info;
			callback(truck, id);
		}
		
		public static void ClearAll()
		{
			registry.Clear("trucks");
			PlayerTruck = null;
		}
	}
	
	public static class Global
	{
		/// <summary>
		/// Runs every frame while a mode is on: forgets objects that were destroyed.
		/// </summary>
		public static void ManualUpdate()
		{
			Objects.Prune();
		}
	}
}
