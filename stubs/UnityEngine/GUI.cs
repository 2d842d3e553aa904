// Stand-in for Unity's immediate-mode GUI (GUI, GUILayout, GUIStyle): each box, label
// and button drawn in the OnGUI pass is recorded as a line of GUI.Drawn, and a button returns true
// when the host clicked its text with GUI.Click; not the engine.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class GUI
	{
		/// <summary>
		/// What the last OnGUI pass drew, in order: "box: TEXT", "label: TEXT" or "button: TEXT".
		/// </summary>
		public static List<string> Drawn = new List<string>();

		private static readonly List<string> pendingClicks = new List<string>();
		private static readonly List<string> activeClicks = new List<string>();

		public static Color color = Color.white;
		public static Color contentColor = Color.white;
		public static bool enabled = true;
		/// <summary>
		/// Queues a click: in the next OnGUI pass the first enabled Button with this text returns true,
		/// once. A click no button claims in that pass is dropped.
		/// </summary>
		public static void Click(string text)
		{
			pendingClicks.Add(text ?? string.Empty);
		}

		internal static void BeginPass()
		{
			Drawn.Clear();
			activeClicks.Clear();
			activeClicks.AddRange(pendingClicks);
			pendingClicks.Clear();
			color = Color.white;
			contentColor = Color.white;
			enabled = true;
		}

		internal static void EndPass()
		{
			activeClicks.Clear();
		}

		internal static void Reset()
		{
			Drawn.Clear();
			pendingClicks.Clear();
			activeClicks.Clear();
			color = Color.white;
			contentColor = Color.white;
			enabled = true;
		}

		internal static void Record(string kind, string text)
		{
			Drawn.Add(kind + ": " + (text ?? string.Empty));
		}

		internal static bool RecordButton(string text)
		{
			text = text ?? string.Empty;
			Record("button", text);
			if (enabled && activeClicks.Remove(text))
			{
				return true;
			}
			return false;
		}

		public static void Box(Rect position, string text, GUIStyle style)
		{
			Record("box", text);
		}

		public static bool Button(Rect position, string text)
		{
			return RecordButton(text);
		}
	}

	public static class GUILayout
	{
		public static void Label(string text, params GUILayoutOption[] options)
		{
			GUI.Record("label", text);
		}

		public static void BeginArea(Rect screenRect)
		{
		}

		public static void EndArea()
		{
		}

		/// <summary>
		/// Nothing scrolls: the position given is the position returned.
		/// </summary>
		public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options)
		{
			return scrollPosition;
		}

		public static void EndScrollView()
		{
		}

		public static void BeginVertical(params GUILayoutOption[] options)
		{
		}

		public static void EndVertical()
		{
		}

		public static void BeginHorizontal(params GUILayoutOption[] options)
		{
		}

		public static void EndHorizontal()
		{
		}
	}

	public sealed class GUILayoutOption
	{
	}

	public class GUIStyleState
	{
		public Texture2D background;
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
		public GUIStyle()
		{
		}
	}
}
