// Stand-in for Unity's immediate-mode GUI (GUI, GUILayout, GUIStyle, GUIContent): each box, label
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
		public static Color backgroundColor = Color.white;
		public static bool enabled = true;
		public static int depth;
		public static bool changed;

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
			backgroundColor = Color.white;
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
			backgroundColor = Color.white;
			enabled = true;
			depth = 0;
			changed = false;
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
				changed = true;
				return true;
			}
			return false;
		}

		private static string TextOf(GUIContent content)
		{
			return content is null ? string.Empty : content.text;
		}

		public static void Box(Rect position, string text)
		{
			Record("box", text);
		}

		public static void Box(Rect position, string text, GUIStyle style)
		{
			Record("box", text);
		}

		public static void Box(Rect position, GUIContent content)
		{
			Record("box", TextOf(content));
		}

		public static void Box(Rect position, GUIContent content, GUIStyle style)
		{
			Record("box", TextOf(content));
		}

		public static void Label(Rect position, string text)
		{
			Record("label", text);
		}

		public static void Label(Rect position, string text, GUIStyle style)
		{
			Record("label", text);
		}

		public static void Label(Rect position, GUIContent content)
		{
			Record("label", TextOf(content));
		}

		public static void Label(Rect position, GUIContent content, GUIStyle style)
		{
			Record("label", TextOf(content));
		}

		public static bool Button(Rect position, string text)
		{
			return RecordButton(text);
		}

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			return RecordButton(text);
		}

		public static bool Button(Rect position, GUIContent content)
		{
			return RecordButton(TextOf(content));
		}

		public static bool Button(Rect position, GUIContent content, GUIStyle style)
		{
			return RecordButton(TextOf(content));
		}

		public static void DrawTexture(Rect position, Texture image)
		{
		}
	}

	public static class GUILayout
	{
		public static void Label(string text, params GUILayoutOption[] options)
		{
			GUI.Record("label", text);
		}

		public static void Label(string text, GUIStyle style, params GUILayoutOption[] options)
		{
			GUI.Record("label", text);
		}

		public static void Box(string text, params GUILayoutOption[] options)
		{
			GUI.Record("box", text);
		}

		public static void Box(string text, GUIStyle style, params GUILayoutOption[] options)
		{
			GUI.Record("box", text);
		}

		public static bool Button(string text, params GUILayoutOption[] options)
		{
			return GUI.RecordButton(text);
		}

		public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options)
		{
			return GUI.RecordButton(text);
		}

		public static void BeginArea(Rect screenRect)
		{
		}

		public static void BeginArea(Rect screenRect, GUIStyle style)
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

		public static Vector2 BeginScrollView(Vector2 scrollPosition, GUIStyle style, params GUILayoutOption[] options)
		{
			return scrollPosition;
		}

		public static void EndScrollView()
		{
		}

		public static void BeginVertical(params GUILayoutOption[] options)
		{
		}

		public static void BeginVertical(GUIStyle style, params GUILayoutOption[] options)
		{
		}

		public static void EndVertical()
		{
		}

		public static void BeginHorizontal(params GUILayoutOption[] options)
		{
		}

		public static void BeginHorizontal(GUIStyle style, params GUILayoutOption[] options)
		{
		}

		public static void EndHorizontal()
		{
		}

		public static void Space(float pixels)
		{
		}

		public static void FlexibleSpace()
		{
		}

		public static GUILayoutOption Width(float width)
		{
			return new GUILayoutOption("Width", width);
		}

		public static GUILayoutOption Height(float height)
		{
			return new GUILayoutOption("Height", height);
		}

		public static GUILayoutOption MinWidth(float minWidth)
		{
			return new GUILayoutOption("MinWidth", minWidth);
		}

		public static GUILayoutOption MaxWidth(float maxWidth)
		{
			return new GUILayoutOption("MaxWidth", maxWidth);
		}

		public static GUILayoutOption MinHeight(float minHeight)
		{
			return new GUILayoutOption("MinHeight", minHeight);
		}

		public static GUILayoutOption MaxHeight(float maxHeight)
		{
			return new GUILayoutOption("MaxHeight", maxHeight);
		}

		public static GUILayoutOption ExpandWidth(bool expand)
		{
			return new GUILayoutOption("ExpandWidth", expand);
		}

		public static GUILayoutOption ExpandHeight(bool expand)
		{
			return new GUILayoutOption("ExpandHeight", expand);
		}
	}

	public sealed class GUILayoutOption
	{
		public readonly string type;
		public readonly object value;

		public GUILayoutOption(string type, object value)
		{
			this.type = type;
			this.value = value;
		}
	}

	public class GUIStyleState
	{
		public Texture2D background;
		public Color textColor = Color.black;
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
		public GUIStyleState hover = new GUIStyleState();
		public GUIStyleState active = new GUIStyleState();
		public string name = string.Empty;
		public int fontSize;
		public bool wordWrap;

		public GUIStyle()
		{
		}

		public GUIStyle(GUIStyle other)
		{
			if (other != null)
			{
				normal.background = other.normal.background;
				normal.textColor = other.normal.textColor;
				name = other.name;
				fontSize = other.fontSize;
				wordWrap = other.wordWrap;
			}
		}

		public static GUIStyle none
		{
			get
			{
				return new GUIStyle();
			}
		}
	}

	public class GUIContent
	{
		public string text = string.Empty;
		public Texture image;
		public string tooltip = string.Empty;

		public GUIContent()
		{
		}

		public GUIContent(string text)
		{
			this.text = text ?? string.Empty;
		}

		public GUIContent(string text, Texture image)
		{
			this.text = text ?? string.Empty;
			this.image = image;
		}

		public GUIContent(Texture image)
		{
			this.image = image;
		}

		public static GUIContent none
		{
			get
			{
				return new GUIContent();
			}
		}
	}
}
