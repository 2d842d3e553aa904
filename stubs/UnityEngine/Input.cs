// Stand-in for Unity's Input: keys, mouse buttons, axes, touch count and device orientation, all
// set by the host (player or test) between frames; not the engine.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		private static readonly HashSet<KeyCode> released = new HashSet<KeyCode>();
		private static readonly bool[] mouseHeld = new bool[7];
		private static readonly bool[] mousePressed = new bool[7];
		private static readonly bool[] mouseReleased = new bool[7];
		private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		#region reading

		public static bool GetKeyUp(KeyCode key)
		{
			return released.Contains(key);
		}

		public static bool GetMouseButton(int button)
		{
			return InRange(button) && mouseHeld[button];
		}

		public static bool GetMouseButtonDown(int button)
		{
			return InRange(button) && mousePressed[button];
		}

		public static bool GetMouseButtonUp(int button)
		{
			return InRange(button) && mouseReleased[button];
		}

		/// <summary>
		/// The value the host set for this frame ("Mouse X", "Mouse Y", ...), else 0.
		/// </summary>
		public static float GetAxis(string axisName)
		{
			float v;
			return axisName != null && axes.TryGetValue(axisName, out v) ? v : 0f;
		}

		private static bool InRange(int button)
		{
			return button >= 0 && button < mouseHeld.Length;
		}

		#endregion

		#region set by the host

		public static Vector3 mousePosition { get; set; }

		public static int touchCount { get; set; }

		public static DeviceOrientation deviceOrientation { get; set; }

		public static Vector3 acceleration { get; set; }

		/// <summary>
		/// The key comes up: GetKeyUp is true during the next frame only (whether or not it was held).
		/// </summary>
		public static void ReleaseKey(KeyCode key)
		{
			released.Add(key);
		}

		/// <summary>
		/// Holds or lets go of a mouse button; a change gives GetMouseButtonDown/Up for the next frame.
		/// </summary>
		public static void SetMouseButton(int button, bool down)
		{
			if (!InRange(button) || mouseHeld[button] == down)
			{
				return;
			}
			mouseHeld[button] = down;
			if (down)
			{
				mousePressed[button] = true;
			}
			else
			{
				mouseReleased[button] = true;
			}
		}

		/// <summary>
		/// An axis value for the next frame only; it is 0 again after that frame.
		/// </summary>
		public static void SetAxis(string axisName, float value)
		{
			axes[axisName] = value;
		}

		#endregion

		/// <summary>
		/// Called at the end of each frame: one-frame state goes.
		/// </summary>
		internal static void EndFrame()
		{
			released.Clear();
			for (int i = 0; i < mouseHeld.Length; i++)
			{
				mousePressed[i] = false;
				mouseReleased[i] = false;
			}
			axes.Clear();
		}

		internal static void Reset()
		{
			EndFrame();
			for (int i = 0; i < mouseHeld.Length; i++)
			{
				mouseHeld[i] = false;
			}
			mousePosition = Vector3.zero;
			touchCount = 0;
			deviceOrientation = DeviceOrientation.Unknown;
			acceleration = Vector3.zero;
		}
	}
}
